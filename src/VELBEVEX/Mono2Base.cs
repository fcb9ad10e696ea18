/*
 * Remembers which update registrations a subclass requested. OnEnable can then register them again
 * after MonoBase's OnDisable has ended them. Explicit removals clear the flags, so those
 * registrations are not restored.
 */
using UnityEngine;

namespace VELBEVEX
{
    public abstract class Mono2Base : MonoBase
    {
        private bool _hasUpdate;
        private bool _hasFixedUpdate;

        private void OnEnable()
        {
            if (_hasUpdate)
                AddOnUpdate();
            if (_hasFixedUpdate)
                AddOnFixedUpdate();
            OnEnableEx();
        }

        /// <summary>
        /// Subclasses hook into enabling here, after registrations are restored.
        /// </summary>
        protected virtual void OnEnableEx()
        {

        }

        protected override void AddOnFixedUpdate()
        {
            // Setting the flag first means a later OnEnable re-registers this listener.
            _hasFixedUpdate = true;
            base.AddOnFixedUpdate();
        }
        protected override void AddOnUpdate()
        {
            _hasUpdate = true;
            base.AddOnUpdate();
        }

        protected override void RemoveOnFixedUpdate()
        {
            _hasFixedUpdate = false;
            base.RemoveOnFixedUpdate();
        }

        protected override void RemoveOnUpdate()
        {
            _hasUpdate = false;
            base.RemoveOnUpdate();
        }
    }
}
