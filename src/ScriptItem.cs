using System;

namespace IxreVio
{
	/// <summary>
	/// 一条事故脚本（info 表的一行）
	/// 脚本编译在 VSH 的 ClientScript 类中：script_ID() 为脚本，condition_ID() 为触发条件，
	/// OnRemoveScript_ID() 为结束时脚本（由 ScriptEngine 在失效时调用）。
	/// </summary>
	public class ScriptItem
	{
		public int ID;
		/// <summary>
		/// 执行类型（ScriptEngine 换算后）：1 直接执行一次，2 条件满足后执行一次，
		/// 3 随机发生、4 指定时间发生、5 指定时间随机：循环执行，条件满足即执行
		/// </summary>
		public int RunType;
		public string sName;
		public string sType;
		public string sDesc;
		/// <summary>
		/// 触发条件脚本，返回 bool；为空时总是满足
		/// </summary>
		public string SSpringCondition;
		public string SScript;
		public string EndScript;
		public string FunStr;
		public ScriptHost VSH;
		/// <summary>
		/// 已开始执行
		/// </summary>
		public bool Running = false;
		/// <summary>
		/// 已失效，循环执行随之停止
		/// </summary>
		public bool Removeflag = false;
		/// <summary>
		/// 失效的仿真时刻，-1 为一直有效
		/// </summary>
		public long EffectPeriod = -1;
		/// <summary>
		/// 开始计时的仿真时刻，-1 为还未开始
		/// </summary>
		long starttime = -1;
		/// <summary>
		/// 循环执行和等待条件的间隔（与模型步长相同）
		/// </summary>
		const int interval = 1000;
		/// <summary>
		/// 在界面线程上计时，脚本与模型的 get_value/set_value 不会同时读写点数据表
		/// </summary>
		System.Windows.Forms.Timer timer;

		/// <summary>
		/// 从这个仿真时刻开始计时
		/// </summary>
		public void InitTime(long time)
		{
			starttime = time;
		}
		/// <summary>
		/// 到了这个仿真时刻是否应当执行
		/// </summary>
		public bool IsRun(long time)
		{
			return starttime != -1 && time >= starttime;
		}
		/// <summary>
		/// 直接执行一次脚本
		/// </summary>
		public void RunThread()
		{
			if (VSH.IsCompiled) RunScript();
		}
		/// <summary>
		/// 等到触发条件满足，执行一次脚本
		/// </summary>
		public void RunThreadCondition()
		{
			StartTimer(new EventHandler(RunCondition));
		}
		/// <summary>
		/// 循环：每个间隔检查触发条件，满足即执行脚本，直到失效
		/// </summary>
		public void RunCirculationTread()
		{
			StartTimer(new EventHandler(RunCirculation));
		}

		/// <summary>
		/// 马上执行第一次，以后每个间隔一次；编译失败的那次加载的脚本不执行
		/// </summary>
		private void StartTimer(EventHandler tick)
		{
			if (!VSH.IsCompiled) return;
			timer = new System.Windows.Forms.Timer();
			timer.Interval = interval;
			timer.Tick += tick;
			timer.Start();
			tick(timer, EventArgs.Empty);
		}
		private void RunScript()
		{
			VSH.InvokeMethod("ClientScript", "script_" + ID.ToString(), null);
		}
		private bool Condition()
		{
			if (SSpringCondition == string.Empty)
				return true;
			// 条件脚本出错时 InvokeMethod 返回 null，即不满足
			return Convert.ToBoolean(VSH.InvokeMethod("ClientScript", "condition_" + ID.ToString(), null));
		}
		private void RunCondition(object sender, EventArgs e)
		{
			if (Removeflag)
				timer.Stop();
			else if (Condition())
			{
				timer.Stop();
				RunScript();
			}
		}
		private void RunCirculation(object sender, EventArgs e)
		{
			if (Removeflag)
				timer.Stop();
			else if (Condition())
				RunScript();
		}
	}
}
