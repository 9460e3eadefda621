/// <summary>
/// 数据功能函数计算回调函数原型
/// </summary>
public delegate bool FUNC(string name, string func, string[] para);
