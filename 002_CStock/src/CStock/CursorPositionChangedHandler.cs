namespace CStock
{
	/// <summary>
	/// 鼠标位置变化代理
	/// </summary>
	public delegate void CursorPositionChangedHandler(string str);
}
