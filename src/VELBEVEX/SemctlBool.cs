/*
 * Tracks an on/off state, running beginAc only on the off-to-on change and endAc only on the
 * on-to-off change, so repeated Begin or End calls do nothing.
 */
using System;

namespace VELBEVEX
{
    public class SemctlBool
    {
        public bool Flag
        {
            get { return flag; }
        }

        private bool flag;
        /// <summary>
        /// 第一次开始时执行
        /// </summary>
        private Action beginAc;
        private Action endAc;

        public SemctlBool()
        {
        }

        public SemctlBool(Action beginAc_, Action endAc_)
        {
            Register(beginAc_, endAc_);
        }

        /// <summary>
        /// Replacing the callbacks leaves Flag as it is.
        /// </summary>
        public void Register(Action beginAc_, Action endAc_)
        {
            this.beginAc = beginAc_;
            this.endAc = endAc_;
        }

        public void Begin()
        {
            if (!flag)
            {
                // The callback runs before flag is set, so if it throws, the state stays off.
                beginAc?.Invoke();
                flag = true;
            }
        }

        public void End()
        {
            if (flag)
            {
                endAc?.Invoke();
                flag = false;
            }
        }
    }
}
