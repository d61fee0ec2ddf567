/*
 * Admin page for the login table. Page_Load sends any session without usertype admin to index.aspx
 * and, on first load, binds all users through userop.selectallperson. The add, edit and delete
 * buttons fill a person from the username and password boxes and the radio buttons, call the
 * matching userop method, and rebind when it returns true. Search filters a freshly loaded table
 * in memory with a DataView rather than running a new query.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


namespace renbetra
{
	public class usermg : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtPassWord;
		protected System.Web.UI.WebControls.Button btnEdit;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.CustomValidator CustomValidator1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.RadioButton RadioButton1;
		protected System.Web.UI.WebControls.RadioButton RadioButton2;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.CheckBox chkUserName;
		protected System.Web.UI.WebControls.CheckBox chkPassWord;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//只有管理员登录后才能进入
			if(Convert.ToString(Session["usertype"])!="admin")
				Response.Redirect("index.aspx");
			if(!IsPostBack)
				filldg();
		}
		
		private void filldg()
		{
			// Rebinds DataGrid1 from a fresh copy of the login table after each change.
			this.DataGrid1.DataSource=userop.selectallperson();//绑定login数据库
			this.DataGrid1.DataBind();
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
			this.CustomValidator1.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.CustomValidator1_ServerValidate);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// IsValid reflects the page's validators. CustomValidator1's handler leaves
			// args.IsValid at its default of true, so only RequiredFieldValidator1 can fail it.
			if(IsValid)
			{
				//add the new record
				person P=new person();
				P.username=txtUserName.Text;
				P.password=txtPassWord.Text;
				// RadioButton1 selects public. In every other state, including neither button
				// checked, the type is admin.
				if(RadioButton1.Checked)
					P.usertype="public";
				else
					P.usertype="admin";
				if(userop.insertoperate(P))//在login表中添加信息
					filldg();//调用静态数据方法
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{//删除操作
			person P=new person();
			P.username=txtUserName.Text;
			// Only username is set, and userop.deleteoperate removes every login row with that
			// name.
			if(userop.deleteoperate(P))//在login表中删除信息
				filldg();
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			person P=new person();//调用person类
			P.username=txtUserName.Text;
            P.password=txtPassWord.Text;
		    if(RadioButton1.Checked)
			   	P.usertype="public";
		    else
			    P.usertype="admin";
		    // Edit overwrites both password and usertype for the given username. An unknown name
		    // updates nothing, but the grid is still rebound because updateuser returns true
		    // either way.
		    if(userop.updateuser(P))//调用静态类
				filldg();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			string search="";
			if(chkUserName.Checked)
				search="username='"+txtUserName.Text.Replace("'","''")+"'";
			else
				search="username like '%'";
			if(chkPassWord.Checked)
				search=search+" and password='"+txtPassWord.Text.Replace("'","''")+"'";
			//创建一个滤波器，过滤掉符合最终结果的值
			DataView dv=new DataView(userop.selectallperson());
			dv.RowFilter=search;
			dv.Sort="usertype";
			this.DataGrid1.DataSource=dv;//安数据绑定
			this.DataGrid1.DataBind();
		}

		private void CustomValidator1_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
		{
		}
	}

}
