/*
 * Admin page for teltable items and pinglun rows. Page_Load turns away any session whose usertype
 * is not admin, rebinds pinglun to DataGrid1 on every request, and on first load fills DataGrid2
 * through filldg and ddlsort from telsort. btnadd_Click inserts a teltable row from the form
 * fields. DataGrid2's delete command and Button1 remove teltable rows by telid, and Button2
 * removes a pinglun row by its id. Each handler takes its own connection from Database.mycon, and
 * the handlers that change teltable call filldg so DataGrid2 shows the new state.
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
	public class GoodsManagePage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.DataGrid DataGrid2;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtgoodname;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList ddlsort;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtprice;
		protected System.Web.UI.WebControls.Button btnadd;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
	
		/// <summary>
		/// The pinglun binding sits outside the IsPostBack check, so DataGrid1 is refilled on every
		/// request, including postbacks from the buttons below.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//只有管理员登录后才能进入
			if(Convert.ToString(Session["usertype"])!="admin")
				Response.Redirect("index.aspx");
			//pinglun视图
			SqlConnection con=Database.mycon();
			SqlDataAdapter da=new SqlDataAdapter("select *  from pinglun",con);
			DataSet ds=new DataSet();
			da.Fill(ds,"neirong");
			// The whole DataSet is bound without a DataMember, so the grid shows its only table,
			// neirong.
			this.DataGrid1.DataSource=ds;
			this.DataGrid1.DataBind();
			//上面的一定要写正确
			//选择当前列表中的数据
			if(!IsPostBack)
			{
				filldg();
				//在组合框下面添加项目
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
				// The dropdown shows telsortname and stores telsortid as its value; btnadd_Click
				// reads that value back as the new row's category.
				ddlsort.DataTextField="telsortname";
				ddlsort.DataValueField="telsortid";
				ddlsort.DataBind();
				// The reader is closed before its connection. After this first load, ddlsort keeps
				// its items through view state.
				dr.Close();
				mycon.Close();
			}
		}

		/// <summary>
		/// Rebinds DataGrid2 with all teltable rows, because a telid of 0 makes
		/// teltableop.selecttel skip its category filter. DataKeyField telid lets the delete
		/// handler find each row's id from its item index.
		/// </summary>
		private void filldg()
		{
			//在数据显示列表中绑定teltable数据表
			teltable tabbd=new teltable();
			tabbd.telid=0;
			this.DataGrid2.DataKeyField="telid";
			this.DataGrid2.DataSource=teltableop.selecttel(tabbd);
			this.DataGrid2.DataBind();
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
			this.btnadd.Click += new System.EventHandler(this.btnadd_Click);
			this.DataGrid2.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid2_DeleteCommand);
			this.DataGrid2.SelectedIndexChanged += new System.EventHandler(this.DataGrid2_SelectedIndexChanged);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.DataGrid1.SelectedIndexChanged += new System.EventHandler(this.DataGrid1_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnadd_Click(object sender, System.EventArgs e)
		{
			//增加功能
			SqlConnection mycon=Database.mycon();
			mycon.Open();
			// The insert names no columns, so the three parameters fill teltable's columns in
			// table order.
			SqlCommand mycommand=new SqlCommand("insert into teltable values(@telname,@telsortid,@telprice)",mycon);
			mycommand.Parameters.AddWithValue("@telname",txtgoodname.Text);
			mycommand.Parameters.AddWithValue("@telsortid",Convert.ToInt32(ddlsort.SelectedValue));
			mycommand.Parameters.AddWithValue("@telprice",Convert.ToDouble(txtprice.Text));
			mycommand.ExecuteNonQuery();
			mycon.Close();
			filldg();
		}

		private void DataGrid2_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Marks the clicked row as DataGrid2's edit row and rebinds so the grid renders it in
			// edit mode.
			DataGrid2.EditItemIndex=e.Item.ItemIndex;
			DataGrid2.DataBind();
		}

		private void DataGrid2_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{//删除功能
			// DataKeys holds the telid of each shown row, set through filldg's DataKeyField, so
			// the item index maps directly to the record id.
			int i=Convert.ToInt32(DataGrid2.DataKeys[e.Item.ItemIndex]);
			SqlConnection con=Database.mycon();
			con.Open();
			SqlCommand scd=new SqlCommand("delete from teltable where telid="+i,con);
			scd.ExecuteNonQuery();
			con.Close();
			// filldg rebinds so the removed row disappears, and then the executed command text is
			// written into the response.
			filldg();
            Response.Write(scd.CommandText);
		}

		private void DataGrid2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		private void Button1_Click(object sender, System.EventArgs e)
		{//删除teltable中的数据
			SqlConnection con=Database.mycon();
			con.Open();
			// The telid typed in TextBox1 is passed as a parameter. A value that matches nothing
			// deletes no rows, but the grid is still rebound.
			SqlCommand scd=new SqlCommand("delete from teltable where telid=@telid",con);
			scd.Parameters.AddWithValue("@telid",TextBox1.Text);
			scd.ExecuteNonQuery();
			filldg();
			con.Close();//关闭连接
		}

		private void DataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{//删除pinglun数据表中的数据
			SqlConnection con=Database.mycon();
			con.Open();
			// Page_Load has already bound DataGrid1 before this handler runs. The pinglun table is
			// therefore reloaded below on the same open connection so the grid reflects the
			// delete.
			SqlCommand scd=new SqlCommand("delete from pinglun where pinglunid=@pinglunid",con);
			scd.Parameters.AddWithValue("@pinglunid",TextBox2.Text);
			scd.ExecuteNonQuery();
			//删除后重新绑定
			SqlDataAdapter da=new SqlDataAdapter("select *  from pinglun",con);
			DataSet ds=new DataSet();
			da.Fill(ds,"neirong");
			this.DataGrid1.DataSource=ds;
			//绑定数据表
			this.DataGrid1.DataBind();
			con.Close();
		}
	}
}
