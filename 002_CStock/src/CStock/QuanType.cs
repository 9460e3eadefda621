namespace CStock
{
	/// <summary>
	/// 复权方式
	/// </summary>
	public enum QuanType
	{
		/// <summary>
		/// 不复权
		/// </summary>
		qsNone   = 0,
		/// <summary>
		/// 前复权
		/// </summary>
		qsBefore = 1,
		/// <summary>
		/// 后复权
		/// </summary>
		qsBack = 2
	}
}
