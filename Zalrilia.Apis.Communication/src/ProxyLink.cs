namespace Zalrilia.Apis.Communication
{
	/// <summary>
	/// Proxy settings held by a TcpLink: mode, address, port and credentials.
	/// </summary>
	public class ProxyLink
	{
		#region 属性
		/// <summary> 
		/// 代理模式
		/// </summary> 
		public int ProxyMode
		{
			get;
			set;
		}

		/// <summary> 
		/// 代理服务器地址
		/// </summary> 
		public string ProxyIp
		{
			get;
			set;
		}

		/// <summary> 
		/// 代理服务端口
		/// </summary> 
		public short ProxyPort
		{
			get;
			set;
		}

		/// <summary> 
		/// 代理名
		/// </summary> 
		public string ProxyName
		{
			get;
			set;
		}

		/// <summary> 
		/// 代理密码
		/// </summary> 
		public string ProxyPwd
		{
			get;
			set;
		}
		#endregion
	}
}
