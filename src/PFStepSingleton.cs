/*
 * Holds one shared step window, created on the first read of PFSingleton and replaced by
 * CreateNewPFStep.
 */
using System;

namespace IxreVio
{
    /// <summary>
    /// 评分步骤窗口（FrmPFStepInfo）的唯一实例。每次开始评分时 CreateNewPFStep 换一个新窗口，
    /// 之后新建的 CPFinfoList 和 ShowPFStepInfo 都用这个实例。
    /// </summary>
    public class PFStepSingleton
    {
        private static FrmPFStepInfo m_pfstep = null;

        public static FrmPFStepInfo PFSingleton
        {
            get
            {
                if (m_pfstep == null)
                    m_pfstep = new FrmPFStepInfo();
                return m_pfstep;
            }
        }

        /// <summary>
        /// 丢弃上次评分的步骤窗口，新建一个
        /// </summary>
        public static void CreateNewPFStep()
        {
            // Disposing releases the old window, so anything still holding it has a disposed form.
            if (m_pfstep != null)
                m_pfstep.Dispose();
            m_pfstep = new FrmPFStepInfo();
        }
    }
}
