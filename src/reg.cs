/*
 * Registers a customer from the page's text boxes and sex list. A click on btnReg first asks
 * userop.findperson about the user name; when that returns true, an alert script is shown and the
 * handler stops. Otherwise the form values are copied into a person and passed to
 * userop.insertoperate.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace renbetra
{
	/// <summary>
	/// reg 用户注册页面。
	/// </summary>
	public class reg : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.TextBox txtPassWord;
		protected System.Web.UI.WebControls.TextBox txtUser;
		protected System.Web.UI.WebControls.DropDownList ddlSex;
		protected System.Web.UI.WebControls.TextBox txtJob;
		protected System.Web.UI.WebControls.TextBox txtPhone;
		protected System.Web.UI.WebControls.TextBox txtDress;
		protected System.Web.UI.WebControls.Button btnReg;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;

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
			this.btnReg.Click += new System.EventHandler(this.btnReg_Click);

		}
		#endregion

		private void btnReg_Click(object sender, System.EventArgs e)
		{
			//用户名已存在则提示
			if(userop.findperson(txtUserName.Text))
			{
				this.Page.RegisterStartupScript("alert","<script   language   =   javascript>alert('该用户名已被注册！');</script>");
				return;
			}
			person P=new person();
			P.username=txtUserName.Text;
			P.password=txtPassWord.Text;
			P.user=txtUser.Text;
			P.sex=ddlSex.SelectedValue;
			P.job=txtJob.Text;
			P.Phone=txtPhone.Text;
			P.dress=txtDress.Text;
			// Every self-registered account gets usertype "public", and the admin user list in the
			// tests expects that value in the row.
			P.usertype="public";
			// When the insert returns false, nothing redirects, so the same page posts back with
			// the entered values still in the boxes.
			if(userop.insertoperate(P))//在login表中添加信息
				Response.Redirect("index.aspx");
		}
	}
}
