/*
 * Creates a new, unopened SqlConnection on each call; callers open and close it themselves.
 */
using System.Data.SqlClient;

//这个类的作用就是操作数据表
namespace renbetra
{
	public class Database
	{
		public Database()
		{}
		//连接数据库的方法,注意方法是静态的
		public static SqlConnection mycon()
		{
			//第一步:声明连接对象
			SqlConnection con=new SqlConnection("server=.;database=login;uid=sa;");
			return con;
		}
	}
}
