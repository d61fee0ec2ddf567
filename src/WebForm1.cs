/*
 * Storefront page that lists teltable items, filters them by category and adds them to the
 * gouwuche cart of a logged-in user. On first load Page_Load binds the full list and the telsort
 * dropdown. On every request it switches between the login panel Panel1 and the welcome panel
 * Panel2, depending on Session["username"]. Button1 checks a user login against the login table
 * and stores the name in session. Button5 checks an admin login, sets Session["usertype"] and
 * redirects to a management page. The category and paging handlers reload data through
 * teltableop.selecttel, and the cart handlers require a session name.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace renbetra
{
	/// <summary>
	/// WebForm1 的摘要说明。
	/// </summary>
	public class WebForm1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.DropDownList ddlsort;
		protected System.Web.UI.WebControls.Button Button4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.Button Button5;
		protected System.Web.UI.WebControls.RadioButton RadioButton1;
		protected System.Web.UI.WebControls.RadioButton RadioButton2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.AdRotator AdRotator1;
		protected System.Web.UI.WebControls.Button Button6;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.Panel Panel1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				// Grid and dropdown are bound only on first load and kept by view state
				// afterwards; Panel2 starts hidden.
				Panel2.Visible=false;
				//在数据显示列表中绑定teltable数据表
				teltable tabbd=new teltable();
				// A telid of 0 tells teltableop.selecttel to return every item rather than a
				// single category.
				tabbd.telid=0;
				this.DataGrid1.DataKeyField="telid";
				//datagrid表示数据表显示列表的名称
				//绑定数据表
				this.DataGrid1.DataSource=teltableop.selecttel(tabbd);
				this.DataGrid1.DataBind();//datagrid中添加数据表信息
				//组合框
				//第一步:要创建connection对象
				SqlConnection mycon=Database.mycon();
				//第二步：打开连接
				mycon.Open();
				//创建命令对象,用来操作数据表的对象,要创建command对象
				SqlCommand mycommand=new SqlCommand("select * from telsort",mycon);
			    //以只读为方式打开数据表
				SqlDataReader dr=mycommand.ExecuteReader();
	
				//绑定组合框
				ddlsort.DataSource=dr;
				ddlsort.DataTextField="telsortname";
				// Dropdown values are telsortid, which the category and paging handlers pass back
				// to selecttel as the filter.
				ddlsort.DataValueField="telsortid";
				ddlsort.DataBind();

				dr.Close();
				mycon.Close();
			}
			//对右上角的确认身份进行操作
			string username=Convert.ToString(Session["username"]);
			// Convert.ToString turns a missing session value into an empty string, so a visitor
			// who never logged in and a cleared session both get the login panel.
			if(username=="")
			{
				Panel2.Visible=false;
				Panel1.Visible=true;
			}
			else
			{
				Label3.Text=username+"已登录！欢迎来到徐州商城！";
				Panel2.Visible=true;
				Panel1.Visible=false;
			}
		}
		#region Web Form 设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.Button4.Click += new System.EventHandler(this.Button4_Click);
			this.ddlsort.SelectedIndexChanged += new System.EventHandler(this.ddlsort_SelectedIndexChanged);
			this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.SelectedIndexChanged += new System.EventHandler(this.DataGrid1_SelectedIndexChanged);
			this.Button5.Click += new System.EventHandler(this.Button5_Click);
			this.Button6.Click += new System.EventHandler(this.Button6_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		/// <summary>
		/// The login succeeds when any row matches both username and password. usertype is not
		/// checked here, so admin rows can log in too.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			SqlConnection con=Database.mycon();
			//验证登录操作
			string mycmd="select password from login where username=@username and password=@password";
			SqlCommand command=new SqlCommand(mycmd,con);
			command.Parameters.AddWithValue("@username",TextBox1.Text);
			command.Parameters.AddWithValue("@password",TextBox2.Text);
			con.Open();
			SqlDataReader dr=command.ExecuteReader();
			//如果user表中存在此用户名和密码则转入

			if (dr.Read())
			{
				//登录成功，记录登录名
				Session["username"]=TextBox1.Text;
				// Page_Load already ran with the old session before this handler, so the welcome
				// text and panels are switched here for this response.
				Label3.Text="徐州商城，欢迎"+TextBox1.Text+"的登录！";
				Panel1.Visible=false;
				Panel2.Visible=true;
			}
				//对用户输入的错误提示
			else
			{
				// On failure an alert script is registered under the key alert, and both boxes are
				// cleared so the user retypes them.
				this.Page.RegisterStartupScript("alert","<script   language   =   javascript>alert('您的输入有误请重新输入！');</script>");
				TextBox1.Text="";
				TextBox2.Text="";
			}
			dr.Close();
			con.Close();
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("reg.aspx");
		}
		//退出的操作
		private void Button3_Click(object sender, System.EventArgs e)
		{
			// Clearing the whole session drops both username and usertype, which ends admin access
			// too. The panels are swapped here because Page_Load has already run.
			Session.Clear();
			Panel2.Visible=false;
			Panel1.Visible=true;
			TextBox1.Text="";
			TextBox2.Text="";
		}

		private void ddlsort_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			teltable tabsort=new teltable();
			// selecttel reads the category id from telid, so the telsortid value goes there. A
			// value of 0 would list all items again.
			tabsort.telid=Convert.ToInt32(ddlsort.SelectedValue);
			this.DataGrid1.CurrentPageIndex=0;//换类别后从第一页显示
			this.DataGrid1.DataKeyField="telid";
			this.DataGrid1.DataSource=teltableop.selecttel(tabsort);
			this.DataGrid1.DataBind();
		}

		private void DataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index is set before rebinding. The data is reloaded using the
			// dropdown's current telsortid as the filter.
			DataGrid1.CurrentPageIndex=e.NewPageIndex;//表示换页操作，事件之一
			teltable tabsort=new teltable();
			tabsort.telid=Convert.ToInt32(ddlsort.SelectedValue);
			this.DataGrid1.DataKeyField="telid";
			this.DataGrid1.DataSource=teltableop.selecttel(tabsort);
			this.DataGrid1.DataBind();
		}

		private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Only the addcart command is handled; any other grid command does nothing here.
			if(e.CommandName=="addcart")
			{
				string name=Convert.ToString(Session["username"]);
				if(name=="")
				{
					this.Page.RegisterStartupScript("alert","<script   language   =   javascript>alert('请登录本网站!');</script>");
					return;
				}
				// DataKeys maps the clicked row's index to its telid through the DataKeyField set
				// when the grid was bound.
				int telid=Convert.ToInt32(DataGrid1.DataKeys[e.Item.ItemIndex]);
				SqlConnection con=Database.mycon();
				con.Open();
				// Each click inserts a new row with quantity 1 rather than updating an existing
				// one. showcart sums these rows per telid, so three clicks on one item show a
				// quantity of 3.
				SqlCommand sql=new SqlCommand("insert into gouwuche values(@telid,1,@username)",con);
				sql.Parameters.AddWithValue("@telid",telid);
				sql.Parameters.AddWithValue("@username",name);
				sql.ExecuteNonQuery();
				con.Close();
			}
		}

		private void Button4_Click(object sender, System.EventArgs e)
		{
			// The cart page opens only when a username is in session; otherwise the login alert is
			// shown.
			string name=Convert.ToString(Session["username"]);
			if(name=="")
				this.Page.RegisterStartupScript("alert","<script   language   =   javascript>alert('请登录本网站!');</script>");
			else
				Response.Redirect("showcart.aspx");
		}

		private void Button5_Click(object sender, System.EventArgs e)
		{
			SqlConnection con=Database.mycon();
			//验证登录操作
			string mycmd="select usertype from login where username=@username and password=@password and usertype='admin'";
			SqlCommand command=new SqlCommand(mycmd,con);
			command.Parameters.AddWithValue("@username",TextBox3.Text);
			command.Parameters.AddWithValue("@password",TextBox4.Text);
			con.Open();
			SqlDataReader dr=command.ExecuteReader();
			//如果 表中存在此用户名和密码则转入
			if (dr.Read())
			{
				// GoodsManagePage and usermg check this flag in their Page_Load before serving the
				// request.
				Session["usertype"]="admin";//记录管理员身份
				dr.Close();
				con.Close();
				// The reader and connection are closed before redirecting because
				// Response.Redirect ends the request and the lines after it do not run. If neither
				// radio button is checked, execution falls through to the cleanup below.
				if(RadioButton2.Checked)
					Response.Redirect("goodmg.aspx");
				if(RadioButton1.Checked)
					Response.Redirect("usermg.aspx");

			}
				//对用户输入的错误提示
			else
				this.Page.RegisterStartupScript("alert","<script   language   =   javascript>alert('您的输入有误请重新输入！');</script>");
			dr.Close();
			con.Close();
			TextBox3.Text="";
			TextBox4.Text="";
		}

		private void Button6_Click(object sender, System.EventArgs e)
		{   //退出窗口
			// Writes a script that clears window.opener and then closes the browser window.
			Response.Write("<script>window.opener=null;window.close();</script>");
    	}
	}
}
