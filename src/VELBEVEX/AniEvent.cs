/*
 * Relays animator state enter and exit reports to the IFSMStateEnterCallBack and
 * IFSMStateExitCallBack components of another object, the parent by default; placed on an
 * Animator's object, it is what AniEnterFSM and AniExitFSM find and call.
 */
using UnityEngine;

namespace VELBEVEX
{
    public class AniEvent:MonoBehaviour, IFSMStateEnterCallBack,IFSMStateExitCallBack
    {
        IFSMStateEnterCallBack m_enterActor;
        IFSMStateExitCallBack m_exitActor;
        /// <summary>
        /// Replaces the targets Awake took from the parent with those on go; a missing component
        /// turns that relay into a no-op.
        /// </summary>
        public void Init(GameObject go)
        {
            m_enterActor = go.GetComponent<IFSMStateEnterCallBack>();
            m_exitActor = go.GetComponent<IFSMStateExitCallBack>();
        }
        void Awake()
        {
            if (transform.parent)
            {
                m_enterActor = transform.parent.GetComponent<IFSMStateEnterCallBack>();
                m_exitActor = transform.parent.GetComponent<IFSMStateExitCallBack>();
            }
        }
        public void OnStateEnter(FSMType type)
        {
            m_enterActor?.OnStateEnter(type);
        }

        public void OnStateExit(FSMType type)
        {
            m_exitActor?.OnStateExit(type);
        }
    }
}
