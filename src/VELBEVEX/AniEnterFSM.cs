/*
 * Animator state behaviour that, on entering its state, resets the triggers named in EnterClears
 * and reports m_FSMType to the IFSMStateEnterCallBack component on the Animator's object. That
 * component is looked up on the first entry and then cached.
 */
using UnityEngine;

namespace VELBEVEX
{
    public class AniEnterFSM:StateMachineBehaviour
    {
        public FSMType m_FSMType;
        [Header("清理Trigger")]
        public string[] EnterClears;

        IFSMStateEnterCallBack _modelEvent;

        IFSMStateEnterCallBack modelEvent
        {
            get
            {
                if (_modelEvent == null)
                {
                    // IsInit limits the lookup to one attempt; if nothing was found then, later
                    // entries return null at once and the report is skipped.
                    if (IsInit) { return null; } IsInit = true;
                    _modelEvent = ani.transform.GetComponent<IFSMStateEnterCallBack>();
                }
                return _modelEvent;
            }
        }

        Animator ani;

        bool IsInit;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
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
            modelEvent?.OnStateEnter(m_FSMType);
        }
    }
}
