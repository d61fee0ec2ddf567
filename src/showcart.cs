/*
 * Shows the logged-in user's cart. Page_Load joins gouwuche with teltable for Session["username"],
 * groups the result into one line per item with a summed quantity and line total, binds it to
 * DataGrid1 and puts the grand total in lbltotal. The buttons either return to index.aspx, clear
 * the session first, or show an alert.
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
	/// <summary>
	/// showcart 的摘要说明。
	/// </summary>
	public class showcart : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbltotal;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.AdRotator AdRotator1;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			string name=Convert.ToString(Session["username"]);
			Label1.Text=name;
			// The cart is reloaded on every request, including postbacks, so it always reflects
			// the current gouwuche rows.
			SqlConnection con=Database.mycon();
			SqlDataAdapter da=new SqlDataAdapter();
			// Grouping by telid, name and price merges repeated cart rows. For example, two rows
			// of quantity 1 at price 50 become quantity 2 with a line total of 100.
			da.SelectCommand=new SqlCommand("select a.telid as 商品编号, b.telname as 名称,数量=sum(a.telquantity),b.telprice as 单价,总价=sum(a.telQuantity)*b.telprice from gouwuche a join teltable b on a.telid=b.telid where a.username=@username group by a.telid,b.telname,b.telprice ",con);
			da.SelectCommand.Parameters.AddWithValue("@username",name);
			DataSet ds=new DataSet();
			da.Fill(ds,"shopcart");
			this.DataGrid1.DataSource=ds.Tables["shopcart"];
			this.DataGrid1.DataBind();
			// Compute sums the line-total column over all rows. With no cart rows it returns
			// DBNull, whose ToString is empty, so the label shows nothing.
			string sum=ds.Tables["shopcart"].Compute("Sum(总价)","").ToString();
			lbltotal.Text=sum;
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
			this.DataGrid1.SelectedIndexChanged += new System.EventHandler(this.DataGrid1_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button2_Click(object sender, System.EventArgs e)
		{
			Session.Clear();
			Response.Redirect("index.aspx");
		}

		private void DataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("index.aspx");
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			this.Page.RegisterStartupScript("alert","<script   language   =   javascript>alert('对不起，目前您的网上银行未开通！');</script>");
		}
	}
}
