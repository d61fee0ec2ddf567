/*
 * End-to-end tests drive the shop site through Browser. Each test starts at index.aspx, logs in as
 * the admin account or as a newly registered customer, and checks the returned HTML and the final
 * URL. New gives each test its own goods and user names, so names from other tests or earlier runs
 * in the same data don't match. Parallel runs are turned off for the assembly, so the tests use
 * the one site and database one after another.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

public class ShopTests
{
	static string New(string prefix)
	{
		// The N format gives 32 hex digits with no hyphens, and the first 8 follow the prefix,
		// which is what Names matches with prefix[0-9a-f]{8}.
		return prefix+Guid.NewGuid().ToString("N").Substring(0,8);
	}

	//管理员从首页登录，进入商品管理或用户管理
	static Browser Admin(string radio)
	{
		var b=new Browser();
		b.Get("index.aspx");
		// Button5 is the admin login. The mg radio group picks the target page: RadioButton1 leads
		// to usermg.aspx and RadioButton2 to goodmg.aspx.
		b.Post("Button5",("TextBox3","admin"),("TextBox4","admin"),("mg",radio));
		return b;
	}

	static void AddGood(Browser goodmg,string name,string sort,string price)
	{
		goodmg.Post("btnadd",("txtgoodname",name),("ddlsort",sort),("txtprice",price));
		// The name must be in the goods list right after btnadd, so each AddGood also checks its
		// insert.
		Assert.Contains(name,goodmg.Html);
	}

	//注册一个新顾客并在首页登录
	static Browser Customer(out string name)
	{
		var b=new Browser();
		name=New("c");
		b.Get("index.aspx");
		// Button2 opens the registration form, where only name, password and phone are filled in.
		b.Post("Button2");
		b.Post("btnReg",("txtUserName",name),("txtPassWord","pw"),("txtPhone","13800000000"));
		b.Post("Button1",("TextBox1",name),("TextBox2","pw"));
		Assert.Contains("欢迎"+name,b.Html);
		return b;
	}

	static string[] Names(string html,string prefix)
	{
		return Regex.Matches(html,prefix+"[0-9a-f]{8}").Select(m=>m.Value).ToArray();
	}

	[Fact]
	public void goods_are_listed_filtered_by_category_and_paged()
	{
		var goodmg=Admin("RadioButton2");
		string samsung=New("s");
		AddGood(goodmg,samsung,"3","1999");
		for(int i=0;i<6;i++)
			AddGood(goodmg,New("e"),"4","999");
		var b=new Browser();
		b.Get("index.aspx");
		// The next-page link has the text &gt;, and InRow gives its postback target. With no
		// category chosen, page two still lists one of the category names.
		b.Post(b.InRow("&gt;"));//未选类别时翻页，仍是全部商品
		Assert.Matches("<td>(摩托罗拉|三星|索尼爱立信)</td>",b.Html);
		b.Post("ddlsort",("ddlsort","3"));
		Assert.Contains(samsung,b.Html);
		Assert.Empty(Names(b.Html,"e"));
		b.Post("ddlsort",("ddlsort","4"));
		var first=Names(b.Html,"e");
		// Exactly five e names on the first page means five rows a page, so of the six added here
		// at least one must move on.
		Assert.Equal(5,first.Length);
		b.Post(b.InRow("&gt;"));
		var second=Names(b.Html,"e");
		Assert.NotEmpty(second);
		// The next page shares no name with the first, so paging moves forward instead of
		// repeating rows.
		Assert.Empty(second.Intersect(first));
		// The category filter holds while paging, and switching back to 3 lists the s good again.
		Assert.DoesNotContain(samsung,b.Html);
		b.Post("ddlsort",("ddlsort","3"));
		Assert.Contains(samsung,b.Html);
	}

	[Fact]
	public void customer_logs_in_and_out()
	{
		var b=new Browser();
		b.Get("index.aspx");
		b.Post("Button1",("TextBox1","admin"),("TextBox2","wrong"));
		Assert.Contains("alert('您的输入有误请重新输入！')",b.Html);
		// A failed login shows the alert and renders no Panel2, and after a good login Panel1 is
		// gone instead.
		Assert.DoesNotContain("id=\"Panel2\"",b.Html);
		b.Post("Button1",("TextBox1","admin"),("TextBox2","admin"));
		Assert.Contains("欢迎admin的登录",b.Html);
		Assert.DoesNotContain("id=\"Panel1\"",b.Html);
		// The session cookie keeps the login on a fresh Get until Button3 logs out.
		b.Get("index.aspx");
		Assert.Contains("admin已登录",b.Html);
		b.Post("Button3");
		Assert.Contains("id=\"TextBox1\"",b.Html);
		b.Get("index.aspx");
		Assert.DoesNotContain("已登录",b.Html);
	}

	[Fact]
	public void registration_saves_the_customer_once()
	{
		string name=New("r");
		var b=new Browser();
		b.Get("index.aspx");
		b.Post("Button2");
		b.Post("btnReg",("txtUserName",name),("txtPassWord","pw1"),("txtUser","张三"),("ddlSex","女"),("txtJob","教师"),("txtPhone","13800000000"),("txtDress","徐州"));
		// Url is the address after the redirect, so a saved registration lands on index.aspx.
		Assert.EndsWith("index.aspx",b.Url.AbsolutePath);
		b.Get("reg.aspx");
		b.Post("btnReg",("txtUserName",name),("txtPassWord","pw2"));
		Assert.Contains("alert('该用户名已被注册！')",b.Html);
		b.Get("index.aspx");
		// Logging in with pw1 proves the duplicate attempt with pw2 did not overwrite the first
		// record.
		b.Post("Button1",("TextBox1",name),("TextBox2","pw1"));
		Assert.Contains("欢迎"+name,b.Html);
		Assert.Contains(name+"</td><td>pw1</td><td>张三</td><td>女</td><td>教师</td><td>13800000000</td><td>徐州</td><td>public</td>",Admin("RadioButton1").Html);
	}

	[Fact]
	public void add_to_cart_needs_a_login()
	{
		string good=New("m");
		AddGood(Admin("RadioButton2"),good,"2","1200");
		var b=new Browser();
		b.Get("index.aspx");
		b.Post("ddlsort",("ddlsort","2"));
		// InRow finds the add-to-cart control in the good's row, and an anonymous click only gets
		// the login alert.
		b.Post(b.InRow(good));
		Assert.Contains("alert('请登录本网站!')",b.Html);
		b=Customer(out _);
		b.Post("ddlsort",("ddlsort","2"));
		b.Post(b.InRow(good));
		// Button4 opens the cart.
		b.Post("Button4");
		Assert.Contains(good,b.Html);
	}

	[Fact]
	public void cart_groups_lines_and_totals()
	{
		var goodmg=Admin("RadioButton2");
		string x=New("m"),y=New("m");
		AddGood(goodmg,x,"2","100.5");
		AddGood(goodmg,y,"2","30");
		var b=new Browser();
		b.Get("index.aspx");
		b.Post("Button4");
		Assert.Contains("alert('请登录本网站!')",b.Html);
		b=Customer(out string name);
		b.Post("ddlsort",("ddlsort","2"));
		b.Post(b.InRow(x));
		// x is added twice, so its single cart line shows quantity 2 and 2 × 100.5 = 201; y gives
		// 1 × 30 = 30, for a total of 231.
		b.Post(b.InRow(x));
		b.Post(b.InRow(y));
		b.Post("Button4");
		Assert.Contains("<span id=\"Label1\">"+name+"</span>",b.Html);
		Assert.Contains(x+"</td><td>2</td><td>100.5</td><td>201</td>",b.Html);
		Assert.Contains(y+"</td><td>1</td><td>30</td><td>30</td>",b.Html);
		Assert.Contains("<span id=\"lbltotal\">231</span>",b.Html);
		b.Post("Button3");
		Assert.Contains("alert('对不起，目前您的网上银行未开通！')",b.Html);
		// Button3 on the cart only shows the banking alert, Button1 goes home still logged in, and
		// Button2 on showcart logs out.
		b.Post("Button1");
		Assert.Contains(name+"已登录",b.Html);
		b.Get("showcart.aspx");
		b.Post("Button2");
		Assert.DoesNotContain("已登录",b.Html);
	}

	[Fact]
	public void only_an_admin_reaches_management()
	{
		Assert.EndsWith("usermg.aspx",Admin("RadioButton1").Url.AbsolutePath);
		Assert.EndsWith("goodmg.aspx",Admin("RadioButton2").Url.AbsolutePath);
		var b=Customer(out string name);
		// A customer account fails the admin login even with its own correct password.
		b.Post("Button5",("TextBox3",name),("TextBox4","pw"));
		Assert.Contains("alert('您的输入有误请重新输入！')",b.Html);
		b.Post("Button5",("TextBox3","admin"),("TextBox4","wrong"));
		Assert.Contains("alert('您的输入有误请重新输入！')",b.Html);
		Assert.EndsWith("index.aspx",b.Url.AbsolutePath);
		//未以管理员身份登录，直接打开管理页都回到首页
		b.Get("goodmg.aspx");
		Assert.EndsWith("index.aspx",b.Url.AbsolutePath);
		b=new Browser();
		b.Get("usermg.aspx");
		Assert.EndsWith("index.aspx",b.Url.AbsolutePath);
	}

	[Fact]
	public void close_button_closes_the_window()
	{
		var b=new Browser();
		b.Get("index.aspx");
		b.Post("Button6");
		Assert.Contains("window.close()",b.Html);
	}

	[Fact]
	public void admin_adds_and_deletes_goods()
	{
		var b=Admin("RadioButton2");
		string g1=New("g"),g2=New("g");
		AddGood(b,g1,"1","500");
		AddGood(b,g2,"1","600");
		b.Post(b.InRow(g2));
		Assert.DoesNotContain("<td>"+g2+"</td>",b.Html);
		Assert.Contains("<td>"+g1+"</td>",b.Html);
		// Button1 deletes by the id in the cell just before the name.
		b.Post("Button1",("TextBox1",Regex.Match(b.Html,@"<td>(\d+)</td><td>"+g1).Groups[1].Value));
		Assert.DoesNotContain("<td>"+g1+"</td>",b.Html);
	}

	[Fact]
	public void admin_deletes_a_comment()
	{
		var b=Admin("RadioButton2");
		// Nothing here creates a comment, so the page must already hold a row whose third cell is
		// guest.
		var row=Regex.Match(b.Html,@"<td>(\d+)</td><td>([^<]*)</td><td>guest</td>");
		Assert.True(row.Success);
		b.Post("Button2",("TextBox2",row.Groups[1].Value));
		Assert.DoesNotContain(row.Groups[2].Value,b.Html);
	}

	[Fact]
	public void admin_manages_users()
	{
		var b=Admin("RadioButton1");
		string name=New("u"),pw=New("p");
		// A blank user name is not saved, so the password given with it never shows in the list.
		b.Post("btnAdd",("txtUserName",""),("txtPassWord",pw));
		b.Post("btnAdd",("txtUserName",name),("txtPassWord","p1"));
		Assert.Contains("<td>"+name+"</td><td>p1</td>",b.Html);
		Assert.DoesNotContain("<td>"+pw+"</td>",b.Html);
		// btnEdit with type RadioButton2 changes the password and makes the user an admin, which
		// shows in the last checked cell.
		b.Post("btnEdit",("txtUserName",name),("txtPassWord","p2"),("type","RadioButton2"));
		Assert.Matches(name+"</td><td>p2</td>(<td>[^<]*</td>){5}<td>admin</td>",b.Html);
		b.Post("btnSearch",("txtUserName",name),("chkUserName","on"));
		// Two rows means the header plus the one user with that name.
		Assert.Equal(2,Regex.Matches(b.Html,"<tr>").Count);
		b.Post("btnSearch",("txtUserName",name),("txtPassWord","bad"),("chkPassWord","on"));
		// chkUserName is still checked from the page, so both criteria apply and no user matches.
		Assert.Single(Regex.Matches(b.Html,"<tr>"));
		// The null values send both checkboxes unchecked before btnDelete removes the user by
		// name.
		b.Post("btnDelete",("txtUserName",name),("chkUserName",null),("chkPassWord",null));
		Assert.DoesNotContain("<td>"+name+"</td>",b.Html);
	}
}
