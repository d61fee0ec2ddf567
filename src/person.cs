namespace renbetra
{
	/// <summary>
	/// Plain field holder. userop replaces any null field with an empty string before writing.
	/// </summary>
	public class person
	{
		public string username;//用户名
		public string password;//密码
		public string user;//真实用户名
		public string sex;//性别
		public string job;//职业
		public string Phone;//手机号
		public string dress;//收货地址
		public string usertype;

		public person()
		{
		}
	}
}
