/*
 * Exit counterpart of AniEnterFSM: when its animator state is left, it resets the triggers named
 * in EnterClears and reports m_FSMType to the IFSMStateExitCallBack component on the Animator's
 * object, found on the first exit and cached.
 */
using UnityEngine;

namespace VELBEVEX
{
    public class AniExitFSM:StateMachineBehaviour
    {
        public FSMType m_FSMType;
        [Header("清理Trigger")]
        public string[] EnterClears;

        IFSMStateExitCallBack _modelEvent;

        IFSMStateExitCallBack modelEvent
        {
            get
            {
                if (_modelEvent == null)
                {
                    // Only the first exit searches; if nothing was found then, IsInit stops later
                    // exits from searching again and the report is skipped.
                    if (IsInit) { return null; } IsInit = true;
                    _modelEvent = ani.transform.GetComponent<IFSMStateExitCallBack>();
                }
                return _modelEvent;
            }
        }

        Animator ani;

        bool IsInit;

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (EnterClears != null)
            {
                for (int i = 0; i < EnterClears.Length; i++)
                {
                    animator.ResetTrigger(EnterClears[i]);
                }
            }
            if (!ani)
            {
                ani = animator;
            }
            modelEvent?.OnStateExit(m_FSMType);
        }
    }
}
