namespace renbetra
{
	public class teltable
	{
		public string sql;//用来操作数据表的命令
		/// <summary>
		/// In selecttel, zero means all rows and any other value is read as a telsortid.
		/// </summary>
		public int telid;//电话编号
		public string telname;//电话名称
		public int telsortid;//电话的类型，与telsortname结合使用
		public float telprice;//电话的价格
		public string telsortname;//电话的类型

		public teltable()
		{
		}
	}
}
