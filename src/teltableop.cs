/*
 * Loads teltable rows joined with their telsort names into a DataTable, either all rows or one
 * category, for the pages' grids.
 */
using System.Data.SqlClient;
using System.Data;
namespace renbetra
{
	public class teltableop
	{
		//该类中声明静态方法
		public teltableop()
		{}
		//返回datatable
		public static DataTable selecttel(teltable v)
		{
			SqlConnection con=Database.mycon();//连接数据库
			con.Open();
			SqlDataAdapter da=new SqlDataAdapter();
			// telid is reused as the filter. 0 means no filter, and any other value is matched
			// against a.telsortid, not against an item id.
			if (v.telid==0)
			{
				da.SelectCommand=new SqlCommand("select a.telid,a.telname,b.telsortname,a.telprice,a.telsortid from teltable a join telsort b on a.telsortid=b.telsortid ",con);
			}
			else
			{
				da.SelectCommand=new SqlCommand("select a.telid,b.telsortname,a.telname,a.telprice,a.telsortid from teltable a join telsort b on a.telsortid=b.telsortid where a.telsortid="+v.telid,con);
			}
			DataSet ds=new DataSet();
			da.Fill(ds,"tellist");//调用的表
			con.Close();
			return ds.Tables["tellist"];
		}
	}
}
