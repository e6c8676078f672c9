/*
 * Compiles source text as C#, Visual Basic or JScript into an in-memory assembly through CodeDOM,
 * then calls into it by reflection. The constructor picks the provider and the default references.
 * Callers then set SourceText, add references if needed and call Compile. Every call into the
 * assembly throws until a Compile succeeds. Invoke with a method name builds a fresh instance for
 * each call, while Invoke with only a module name creates the instance kept in scriptobj.
 * InvokeMethod, InvokeField and InvokeProperty then work on that stored instance.
 */
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using System.IO;

namespace IxreVio
{
    public class ScriptHost
	{
		CodeDomProvider theProvider;
		CompilerParameters theParameters;
		CompilerResults theCompilerResults;
		System.Reflection.Assembly theCompiledAssembly;
		String m_logFilePath = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "accidentlog.log";

		/// <summary>
		/// Set only by Invoke(string). Until then it is null, so instance members reached through
		/// InvokeMethod, InvokeField or InvokeProperty fail and those calls return null; static
		/// members still work.
		/// </summary>
		object scriptobj = null;

		string theSourceText = "";
		string theCompilerInfo = "";
		bool isCompiled = false;

		public ScriptHost(String strLanguage, bool debugMode, String strAssemblyFileName)
		{
			createCompiler(strLanguage, debugMode, strAssemblyFileName);
		}

		void createCompiler(String strLanguage, bool debugMode, String strAssemblyFileName)
		{
			theParameters = new CompilerParameters();
			// Compiler temporary files go to a TempComplie folder under the application base,
			// created if absent. Passing false means the files are deleted rather than kept.
			if (!System.IO.Directory.Exists(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "TempComplie\\"))
                System.IO.Directory.CreateDirectory(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "TempComplie\\");
            theParameters.TempFiles = new TempFileCollection(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "TempComplie\\", false);

			theParameters.GenerateExecutable = false;
			// Builds a library held only in memory, so there is no output file to load or delete.
			theParameters.GenerateInMemory = true;
			if (debugMode)
			{
				theParameters.IncludeDebugInformation = true;
				// Each appended option ends with a space so the next option appended stays
				// separate.
				theParameters.CompilerOptions += "/define:TRACE=1 /define:DEBUG=1 ";
			}
			else
			{
				theParameters.IncludeDebugInformation = false;
				theParameters.CompilerOptions += "/define:TRACE=1 ";
			}

			// Add default references.
			AddReference("System.dll");
			AddReference("System.Data.dll");
			AddReference("System.Xml.dll");
			// The base class assembly sits next to the program, whether or not the application base ends in a separator.
			AddReference(Path.Combine(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "FunScript.dll"));
			AddReference("System.Windows.Forms.dll");

			// Lower-casing lets names like CSharp or VB match. Any other name throws, after the
			// default references have already been added.
			strLanguage = strLanguage.ToLower();
			if ("visualbasic" == strLanguage || "vb" == strLanguage)
			{
				theProvider = new Microsoft.VisualBasic.VBCodeProvider();
				if (debugMode)
					theParameters.CompilerOptions += "/debug:full /optimize- /optionexplicit+ /optionstrict+ /optioncompare:text /imports:Microsoft.VisualBasic,System,System.Collections,System.Diagnostics ";
				else
					theParameters.CompilerOptions += "/optimize /optionexplicit+ /optionstrict+ /optioncompare:text /imports:Microsoft.VisualBasic,System,System.Collections,System.Diagnostics ";
				
				AddReference("Microsoft.VisualBasic.dll");
			}
			else if ("jscript" == strLanguage || "js" == strLanguage)
			{
				// JScript is obtained by its language name and needs its own runtime assembly as a
				// reference.
				theProvider = CodeDomProvider.CreateProvider("JScript");
				AddReference("Microsoft.JScript.dll");
			}
			else if ("csharp" == strLanguage || "cs" == strLanguage || "c#" == strLanguage)
			{
				theProvider = new Microsoft.CSharp.CSharpCodeProvider();
				// C# adds only /optimize in release; debug builds rely on the DEBUG and TRACE
				// defines and the debug information set above.
				if (!debugMode)
					theParameters.CompilerOptions += "/optimize ";
			}
			else
				throw new Exception("指定的脚本语言不被支持。");
		}
		/// <summary> AddReference is used to add custom compiler references during
		/// compiling dynamically added code. In addition to the default
		/// references. This method can be called multiple times to add
		/// multiple references. Example "System.Data.dll"
		public void AddReference(String strAssemblyName) 
		{
			theParameters.ReferencedAssemblies.Add(strAssemblyName);
		}

		/// <summary>
		/// Clears the previous result first, so a failed compile leaves nothing callable. Success
		/// means a native return value of zero. CompilerInfo can still list warnings then, since
		/// Errors also holds warnings. An exception from the compiler is stored, logged, and makes
		/// the method return false.
		/// </summary>
		public bool Compile()
		{
			theCompilerInfo = "";
			isCompiled = false;
			theCompiledAssembly = null;
			try
			{
				theCompilerResults = theProvider.CompileAssemblyFromSource(theParameters, SourceText);
				if (0 == theCompilerResults.NativeCompilerReturnValue)
				{
					isCompiled = true;
					theCompiledAssembly = theCompilerResults.CompiledAssembly;
				}
				System.Text.StringBuilder theBuilder = new System.Text.StringBuilder();
				foreach (CompilerError it in theCompilerResults.Errors)
				{
					theBuilder.Append(it.ToString());
					theBuilder.Append("\r\n");
				}
				theCompilerInfo = theBuilder.ToString();
			}
			catch (Exception err)
			{
				theCompilerInfo = err.Message;
				writeLog(err.Message);
			}
			return isCompiled;
		}

		public bool IsCompiled
		{
			get
			{
				return isCompiled;
			}
		}

		public string CompilerInfo
		{
			get
			{
				return theCompilerInfo;
			}
		}

		/// <summary>
		/// theCompilerResults is null until a Compile has produced results, so read this only after
		/// Compile.
		/// </summary>
		public CompilerErrorCollection CompilerErrors
		{
			get
			{
				return theCompilerResults.Errors;
			}
		}
		
		/// <summary> pass the module name, method name and arguments
		public object Invoke(string strModule, string strMethod, object[] arguments)
		{
			if (!IsCompiled || null == theCompiledAssembly)
				throw new Exception("脚本还没有成功编译");

			Type oModuleType = theCompiledAssembly.GetType(strModule);
			if (null == oModuleType)
				throw new Exception(string.Format("指定的类或模块 ({0}) 未定义。", strModule));
			
			MethodInfo oMethodInfo = oModuleType.GetMethod(strMethod);
			if (null == oMethodInfo)
				throw new Exception(string.Format("指定的方法 ({0}::{1}) 未定义。", strModule, strMethod));
			
			object oObj = Activator.CreateInstance(oModuleType);
            try
            {
                return oMethodInfo.Invoke(oObj, arguments);
            }
            catch (TargetParameterCountException)
            {
                throw new Exception(string.Format("指定的方法 ({0}:{1}) 参数错误。",strModule,strMethod));
            }catch(Exception ex)
            {
                Trace.WriteLine(string.Format("执行({0}:{1})错误: {2}", strModule, strMethod, ex.ToString()));
                return null;
            }
		}       

        /// <summary>
        /// Replaces any earlier instance. InvokeMethod, InvokeField and InvokeProperty all act on
        /// this one, so its state persists between those calls.
        /// </summary>
        public void Invoke(string strModule)
        {
            if (!IsCompiled || null == theCompiledAssembly)
                throw new Exception("脚本还没有成功编译");

            Type oModuleType = theCompiledAssembly.GetType(strModule);
            if (null == oModuleType)
                throw new Exception(string.Format("指定的类或模块 ({0}) 未定义。", strModule));


            scriptobj = Activator.CreateInstance(oModuleType);
        }

        /// <summary>
        /// Uses the same lookups as Invoke but on the stored instance, and it also writes failures
        /// to the log file.
        /// </summary>
        public object InvokeMethod(string strModule, string strMethod, object[] arguments)
        {
            if (!IsCompiled || null == theCompiledAssembly)
                throw new Exception("脚本还没有成功编译");

            Type oModuleType = theCompiledAssembly.GetType(strModule);
            if (null == oModuleType)
                throw new Exception(string.Format("指定的类或模块 ({0}) 未定义。", strModule));

            MethodInfo oMethodInfo = oModuleType.GetMethod(strMethod);
            if (null == oMethodInfo)
                throw new Exception(string.Format("指定的方法 ({0}::{1}) 未定义。", strModule, strMethod));

            try
            {
                return oMethodInfo.Invoke(scriptobj, arguments);
            }
            catch (TargetParameterCountException)
            {
                throw new Exception(string.Format("指定的方法 ({0}:{1}) 参数错误。", strModule, strMethod));
            }
            catch (Exception ex)
            {               
                Trace.WriteLine(string.Format("执行({0}:{1})错误: {2}", strModule, strMethod, ex.ToString()));
                writeLog(string.Format("执行({0}:{1})错误: {2}", strModule, strMethod, ex.ToString()));
                return null;
            }
        }
        
        /// <summary>
        /// Reads a public field's value from the stored instance; a failed read is traced and
        /// returns null.
        /// </summary>
        public object InvokeField(string strModule, string strField)
        {
            if (!IsCompiled || null == theCompiledAssembly)
                throw new Exception("脚本还没有成功编译");

            Type oModuleType = theCompiledAssembly.GetType(strModule);
            if (null == oModuleType)
                throw new Exception(string.Format("指定的类或模块 ({0}) 未定义。", strModule));

            FieldInfo oFieldInfo = oModuleType.GetField(strField);
            if (null == oFieldInfo)
                throw new Exception(string.Format("指定的字段 ({0}::{1}) 未定义。", strModule, strField));

            try
            {
                return oFieldInfo.GetValue(scriptobj);
            }
            catch (TargetParameterCountException)
            {
                throw new Exception(string.Format("指定的方法 ({0}:{1}) 参数错误。", strModule, strField));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("执行({0}:{1})错误: {2}", strModule, strField, ex.ToString()));
                return null;
            }
        }

        /// <summary>
        /// arguments holds the index values for an indexed property and is null for an ordinary
        /// one.
        /// </summary>
        public object InvokeProperty(string strModule, string strProperty,object[]arguments)
        {
            if (!IsCompiled || null == theCompiledAssembly)
                throw new Exception("脚本还没有成功编译");

            Type oModuleType = theCompiledAssembly.GetType(strModule);
            if (null == oModuleType)
                throw new Exception(string.Format("指定的类或模块 ({0}) 未定义。", strModule));

            PropertyInfo oPropertyInfo = oModuleType.GetProperty(strProperty);
            if (null == oPropertyInfo)
                throw new Exception(string.Format("指定的字段 ({0}::{1}) 未定义。", strModule, strProperty));

            try
            {
                return oPropertyInfo.GetValue(scriptobj,arguments);
            }
            catch (TargetParameterCountException)
            {
                throw new Exception(string.Format("指定的方法 ({0}:{1}) 参数错误。", strModule, strProperty));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("执行({0}:{1})错误: {2}", strModule, strProperty, ex.ToString()));
                return null;
            }
        }

		/// <summary>
		/// Setting the text clears isCompiled, so calls into the assembly throw until Compile
		/// succeeds again.
		/// </summary>
		public string SourceText
		{
			get
			{
				return theSourceText;
			}
			set
			{
				theSourceText = value;
				isCompiled = false;
			}
		}

		/// <summary>
		/// The setter replaces the whole option string, including the defines and language options
		/// the constructor added.
		/// </summary>
		public string CompilerOptions
		{
			get 
			{
				return theParameters.CompilerOptions;
			}
			set 
			{
				theParameters.CompilerOptions = value;
			}
		}
		/// <summary> Use GetTypes to get a type objects of all the types defined in
		/// the comple assembly 
		public Type[] GetTypes()
		{
			if (!IsCompiled || null == theCompiledAssembly)
				throw new Exception("脚本还没有成功编译");

			return theCompiledAssembly.GetTypes();
		}

		/// <summary>
		/// Returns a reference to the assembly object(complied one) 
		/// </summary>
		/// <returns> Assembly object </returns>
		public System.Reflection.Assembly GetAssembly()
		{
			if (!IsCompiled || null == theCompiledAssembly)
				throw new Exception("脚本还没有成功编译");
			return theCompiledAssembly;
		}
		public void CreateScriptItem()
		{
		}

		/// <summary>
		/// Appends one timestamped line in GB2312 encoding. Any write failure is swallowed, so
		/// logging never throws to the caller.
		/// </summary>
		private void writeLog(string strlog)
		{
			if(m_logFilePath == "")
				return;
			try
			{
				using(StreamWriter sw = new StreamWriter(m_logFilePath,true,System.Text.Encoding.GetEncoding("GB2312")))
				{
					DateTime dt = DateTime.Now;
					strlog = "["+dt.ToString()+"]\t"+strlog+"\r\n";
					sw.Write(strlog);
					sw.Close();
				}
			}
			catch{}
		}
    }
}
