/*
 * Lets a component receive update and fixed-update calls from the shared MonoManager instead of
 * Unity messages. Each kind is wrapped in a SemctlBool whose begin and end callbacks add or remove
 * the subclass's OnUpdate or OnFixedUpdate listener. The Add and Remove methods drive those
 * callbacks, and OnDisable ends both before calling OnDisableEx.
 */
using UnityEngine;

namespace VELBEVEX
{
    public abstract class MonoBase : MonoBehaviour
    {
        SemctlBool _updateSemctlBool;
        SemctlBool _fixedUpdateSemctlBool;

        #region 计算update
        protected abstract void OnUpdate();
        protected virtual void AddOnUpdate()
        {
            _updateSemctlBool.Begin();
        }
        protected virtual void RemoveOnUpdate()
        {
            _updateSemctlBool.End();
        }
        #endregion

        #region 计算FixedUpdate
        protected abstract void OnFixedUpdate();
        protected virtual void AddOnFixedUpdate()
        {
            _fixedUpdateSemctlBool.Begin();
        }
        protected virtual void RemoveOnFixedUpdate()
        {
            _fixedUpdateSemctlBool.End();
        }
        #endregion

        /// <summary>
        /// The wrappers are built in the constructor, so they exist before any Unity message.
        /// MonoManager's instance is fetched only when a callback runs.
        /// </summary>
        public MonoBase()
        {
            _updateSemctlBool = new SemctlBool(
                   () =>
                   {
                       MonoSingleton<MonoManager>.Instance.AddUpdateListener(OnUpdate);
                   },
                   () =>
                   {
                       MonoSingleton<MonoManager>.Instance.RemoveUpdateListener(OnUpdate);
                   }
               );
            _fixedUpdateSemctlBool = new SemctlBool(
                   () =>
                   {
                       MonoSingleton<MonoManager>.Instance.AddFixedUpdateListener(OnFixedUpdate);
                   },
                   () =>
                   {
                       MonoSingleton<MonoManager>.Instance.RemoveFixedUpdateListener(OnFixedUpdate);
                   }
               );
        }

        /// <summary>
        /// This method is not virtual; subclasses extend disabling through OnDisableEx, which runs
        /// after both registrations end.
        /// </summary>
        protected void OnDisable()
        {
            _updateSemctlBool.End();
            _fixedUpdateSemctlBool.End();
            OnDisableEx();
        }

        protected virtual void OnDisableEx()
        {

        }
    }

}
