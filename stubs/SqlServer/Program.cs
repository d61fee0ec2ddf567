// 桩程序（stand-in）：代替 SQL Server。SQL Server 在本机无法获得，
// 本程序监听 127.0.0.1:1433，讲 Mono 的 SqlClient 所用的那部分 TDS
// （PRELOGIN、LOGIN7、SQL batch、RPC sp_executesql），把每条语句经 Npgsql
// 交给 PostgreSQL 里与登录所指同名的数据库执行，结果全部来自 PostgreSQL。
// 唯一的方言改动：select 列表中的“别名=表达式”改写为“表达式 as 别名”。
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStub
{
	class Program
	{
		static string pg=Environment.GetEnvironmentVariable("PG_CONN")??"Host=127.0.0.1;Username=postgres;Password=postgres";
		static ConcurrentDictionary<string,NpgsqlDataSource> sources=new ConcurrentDictionary<string,NpgsqlDataSource>();
		static byte[] collation={0x09,0x04,0xD0,0x00,0x34};

		static void Main()
		{
			var listener=new TcpListener(IPAddress.Loopback,int.Parse(Environment.GetEnvironmentVariable("TDS_PORT")??"1433"));
			listener.Start();
			while(true)
			{
				var client=listener.AcceptTcpClient();
				Task.Run(()=>Serve(client));
			}
		}

		static void Serve(TcpClient client)
		{
			NpgsqlDataSource db=null;
			using(client)
			try
			{
				var s=client.GetStream();
				while(true)
				{
					var (type,msg)=Read(s);
					var w=new BinaryWriter(new MemoryStream());
					if(type==0x12)//PRELOGIN：VERSION，ENCRYPTION=2（不加密）
						w.Write(new byte[]{0,0,11,0,6,1,0,17,0,1,0xFF,16,0,0,0,0,0,2});
					else if(type==0x10)//LOGIN7：取数据库名
					{
						// Only the database name is taken from the login packet, and the user name
						// and password are never checked, whereas SQL Server refuses a login with
						// wrong credentials.
						string name=Encoding.Unicode.GetString(msg,BitConverter.ToUInt16(msg,68),BitConverter.ToUInt16(msg,70)*2);
						db=sources.GetOrAdd(name,n=>NpgsqlDataSource.Create(pg+";Database="+n));
						w.Write(new byte[]{0xE3,8,0,7,5}); w.Write(collation); w.Write((byte)0);
						var prog=Encoding.Unicode.GetBytes("stub");
						w.Write((byte)0xAD); w.Write((ushort)(10+prog.Length)); w.Write((byte)1);
						w.Write(new byte[]{0x74,0,0,4}); w.Write((byte)4); w.Write(prog); w.Write(new byte[]{16,0,0,0});
						Done(w,0,0,0);
					}
					else if(type==0x01)//SQL batch
					{
						int p=BitConverter.ToInt32(msg,0);
						Execute(db,w,Encoding.Unicode.GetString(msg,p,msg.Length-p),new List<NpgsqlParameter>());
					}
					else if(type==0x03)//RPC sp_executesql
						Rpc(db,w,msg);
					var data=((MemoryStream)w.BaseStream).ToArray();
					int off=0; byte id=1;
					do
					{
						int n=Math.Min(4088,data.Length-off);
						s.Write(new byte[]{4,(byte)(off+n==data.Length?1:0),(byte)((n+8)>>8),(byte)(n+8),0,0,id++,0});
						s.Write(data,off,n); off+=n;
					} while(off<data.Length);
				}
			}
			catch(IOException){}
		}

		//读一条完整的消息，直到 end-of-message 位
		static (int,byte[]) Read(Stream s)
		{
			var msg=new MemoryStream(); var h=new byte[8];
			do
			{
				s.ReadExactly(h);
				var body=new byte[(h[2]<<8|h[3])-8];
				s.ReadExactly(body); msg.Write(body);
			} while((h[1]&1)==0);
			return (h[0],msg.ToArray());
		}

		static void Rpc(NpgsqlDataSource db,BinaryWriter w,byte[] msg)
		{
			int p=BitConverter.ToInt32(msg,0);
			p+=BitConverter.ToUInt16(msg,p)==0xFFFF?4:2+BitConverter.ToUInt16(msg,p)*2;
			p+=2;
			string sql=null; var pars=new List<NpgsqlParameter>();
			for(int i=0;p<msg.Length;i++)
			{
				string name=Encoding.Unicode.GetString(msg,p+1,msg[p]*2);
				p+=2+msg[p]*2;
				byte t=msg[p++]; object v;
				if(t==0xE7)//nvarchar
				{
					int max=BitConverter.ToUInt16(msg,p); p+=7;
					var b=new MemoryStream();
					if(max==0xFFFF)//PLP 分块
					{
						bool isnull=BitConverter.ToInt64(msg,p)==-1; p+=8;
						for(int n;!isnull&&(n=BitConverter.ToInt32(msg,p))!=0;p+=4+n) b.Write(msg,p+4,n);
						if(!isnull) p+=4;
						v=isnull?DBNull.Value:Encoding.Unicode.GetString(b.ToArray());
					}
					else
					{
						int len=BitConverter.ToUInt16(msg,p); p+=2;
						v=len==0xFFFF?DBNull.Value:Encoding.Unicode.GetString(msg,p,len);
						if(len!=0xFFFF) p+=len;
					}
				}
				else//intn、floatn
				{
					int len=msg[++p]; p++;
					v=len==0?DBNull.Value:t==0x6D?BitConverter.ToDouble(msg,p):len==8?BitConverter.ToInt64(msg,p):(object)BitConverter.ToInt32(msg,p);
					p+=len;
				}
				// The second RPC parameter, which holds the sp_executesql parameter declarations,
				// is read but dropped, so declared types are not enforced as SQL Server enforces
				// them.
				if(i==0) sql=(string)v;
				else if(i>1)//字符串不带类型，由 PostgreSQL 按列推断
					pars.Add(v is string?new NpgsqlParameter(name,NpgsqlDbType.Unknown){Value=v}:new NpgsqlParameter(name,v));
			}
			Execute(db,w,sql,pars);
		}

		static void Execute(NpgsqlDataSource db,BinaryWriter w,string sql,List<NpgsqlParameter> pars)
		{
			sql=Regex.Replace(sql,@"(?is)(?<=^\s*select\s+).*?(?=\s+from\s)",m=>Regex.Replace(m.Value,@"(^|,)\s*(\w+)\s*=([^,]+)","$1$3 as $2"));
			long start=w.BaseStream.Position;
			try
			{
				using var con=db.OpenConnection();
				using var cmd=new NpgsqlCommand(sql,con);
				cmd.Parameters.AddRange(pars.ToArray());
				using var r=cmd.ExecuteReader();
				if(r.FieldCount==0)
				{
					r.Close();
					Done(w,0x10,0xC3,r.RecordsAffected);
					return;
				}
				var k=new int[r.FieldCount];//0 nvarchar，1 float，4 int，8 bigint
				w.Write((byte)0x81); w.Write((ushort)k.Length);
				for(int i=0;i<k.Length;i++)
				{
					var ft=r.GetFieldType(i);
					k[i]=ft==typeof(int)||ft==typeof(short)?4:ft==typeof(long)?8:ft==typeof(double)||ft==typeof(float)||ft==typeof(decimal)?1:0;
					w.Write(0); w.Write((ushort)1);
					if(k[i]==0) { w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(collation); }
					else { w.Write((byte)(k[i]==1?0x6D:0x26)); w.Write((byte)(k[i]==1?8:k[i])); }
					w.Write((byte)r.GetName(i).Length); w.Write(Encoding.Unicode.GetBytes(r.GetName(i)));
				}
				long rows=0;
				for(;r.Read();rows++)
				{
					w.Write((byte)0xD1);
					for(int i=0;i<k.Length;i++)
					{
						object v=r.GetValue(i);
						if(v is DBNull) { if(k[i]==0) w.Write((ushort)0xFFFF); else w.Write((byte)0); }
						else if(k[i]==0) { var b=Encoding.Unicode.GetBytes(Convert.ToString(v,CultureInfo.InvariantCulture)); w.Write((ushort)b.Length); w.Write(b); }
						else if(k[i]==1) { w.Write((byte)8); w.Write(Convert.ToDouble(v)); }
						else if(k[i]==4) { w.Write((byte)4); w.Write(Convert.ToInt32(v)); }
						else { w.Write((byte)8); w.Write(Convert.ToInt64(v)); }
					}
				}
				Done(w,0x10,0xC1,rows);
			}
			catch(NpgsqlException e)//错误以 ERROR 令牌返回，页面得到 SqlException
			{
				w.BaseStream.SetLength(start);
				var m=Encoding.Unicode.GetBytes(e.Message);
				// Every PostgreSQL failure comes back with the fixed error number 50000 and
				// severity 16 around the PostgreSQL message, whereas SQL Server reports its own
				// number and text for each kind of error.
				w.Write((byte)0xAA); w.Write((ushort)(14+m.Length)); w.Write(50000); w.Write((byte)1); w.Write((byte)16);
				w.Write((ushort)e.Message.Length); w.Write(m); w.Write((byte)0); w.Write((byte)0); w.Write(0);
				Done(w,2,0,0);
			}
		}

		static void Done(BinaryWriter w,int status,int cmd,long count)
		{
			w.Write((byte)0xFD); w.Write((ushort)status); w.Write((ushort)cmd); w.Write(count);
		}
	}
}
