/*
 * Static data access for the login table. selectallperson returns every row as a DataTable, and
 * findperson reports whether a username exists. insertoperate, updateuser and deleteoperate write
 * a person's fields with parameterised commands. Each method takes its own connection from
 * Database.mycon.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace renbetra
{
	public class userop
	{
		//把操作函数都写到类里面
		public userop()
		{}
		//1.查找数据表中有多少人
		//2.根据条件
		//3.插入，更改，删除
		//查找数据表
         //因为方法是静态的,所以要调用该类里的静态方法，必须在方法前加static
		public static DataTable selectallperson()
		{
			SqlConnection con=Database.mycon();
			// SqlDataAdapter.Fill opens and closes a closed connection by itself, so no explicit
			// Open is needed here.
			SqlDataAdapter sda=new SqlDataAdapter();
			sda.SelectCommand=new SqlCommand("select * from login",con);
			DataSet user=new DataSet();
			sda.Fill(user,"user");
			return user.Tables["user"];
		}
		//1.根据条件查找
		public static bool findperson(string username)
		{
			//建立连接对象
			SqlConnection con=Database.mycon();
			//连接数据库
			con.Open();
			//在login表中查找username这个用户的个数
			SqlCommand sqlc=new SqlCommand("select count(*) from login where username=@username",con);
			// A null name is sent as an empty string, so the count then looks for a blank
			// username.
			sqlc.Parameters.AddWithValue("@username",username??"");
			int num=Convert.ToInt32(sqlc.ExecuteScalar());//将返回值转换成int型
			con.Close();
			// Any count above zero, including duplicates, counts as found.
			if(num>0)
				return true;
			else
				return false;
		}
		//插入数据
		public static bool insertoperate(person p)
		{
			//建立连接对象
			SqlConnection con=Database.mycon();
			//连接数据库
			con.Open();
			// The insert names no columns, so the eight values must follow login's column order;
			// null fields are stored as empty strings.
			SqlCommand sqlc=new SqlCommand("insert into login values(@username,@password,@user,@sex,@job,@phone,@dress,@usertype)",con);
			sqlc.Parameters.AddWithValue("@username",p.username??"");
			sqlc.Parameters.AddWithValue("@password",p.password??"");
			sqlc.Parameters.AddWithValue("@user",p.user??"");
			sqlc.Parameters.AddWithValue("@sex",p.sex??"");
			sqlc.Parameters.AddWithValue("@job",p.job??"");
			sqlc.Parameters.AddWithValue("@phone",p.Phone??"");
			sqlc.Parameters.AddWithValue("@dress",p.dress??"");
			sqlc.Parameters.AddWithValue("@usertype",p.usertype??"");
			sqlc.ExecuteNonQuery();
			con.Close();
			// The result is true whenever ExecuteNonQuery returns; a database error surfaces as an
			// exception instead of false.
			return true;
		}
		//更新数据
		public static bool updateuser(person p)
		{
			SqlConnection con=Database.mycon();
			//连接数据库
			con.Open();
			SqlCommand sqlc=new SqlCommand("update login set password=@password,usertype=@usertype where username=@username",con);
			sqlc.Parameters.AddWithValue("@password",p.password??"");
			sqlc.Parameters.AddWithValue("@usertype",p.usertype??"");
			sqlc.Parameters.AddWithValue("@username",p.username??"");
			sqlc.ExecuteNonQuery();
			con.Close();
			// Returns true even when no row matched, because the affected-row count is not read.
			return true;
		}
		//删除数据
		public static bool deleteoperate(person p)
		{
			SqlConnection con=Database.mycon();
			//连接数据库
			con.Open();
			SqlCommand sqlc=new SqlCommand("delete from login where username=@username",con);
			sqlc.Parameters.AddWithValue("@username",p.username??"");
			sqlc.ExecuteNonQuery();
			con.Close();
			// Returns true even when no row matched, because the affected-row count is not read.
			return true;
		}
	}
}
