using System.Collections.Generic;

namespace IxreVio
{
	/// <summary>
	/// 一组培训的事故脚本
	/// </summary>
	public class ScriptGroup
	{
		/// <summary>
		/// 1 并发培训（全部同时执行），0 顺序培训（一次一条）
		/// </summary>
		public int iType = 1;
		public List<ScriptItem> ScriptList = new List<ScriptItem>();

		public void AddScriptItem(ScriptItem item)
		{
			ScriptList.Add(item);
		}
	}
}
