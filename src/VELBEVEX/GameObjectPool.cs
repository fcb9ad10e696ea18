/*
 * Pools GameObjects in one stack per type key, under a root holder with one child holder per type.
 * Get pops a pooled instance and reactivates it, or loads a new one through the resource manager
 * when the stack is empty; Release deactivates an instance and pushes it back under its key. A
 * type's stack and holder are created on its first Get, so releasing under a key never requested
 * throws from the dictionary lookup. Clear only raises the auto-release event so subscribers can
 * return their objects.
 */
using System.Collections.Generic;
using Framework;
using UnityEngine;
using UnityEngine.Events;

namespace VELBEVEX
{
    //池对象类
    public class GameObjectPool: IGameObjectPool
    {
        public Transform PoolParent
        {
            get { return m_PoolParent; }
        }

        private Transform m_PoolParent;
        private IResourcesManager _IResourcesManager;
        private Dictionary<string, Stack<GameObject>> m_ObjectDic;
        private Dictionary<string,Transform> m_ParentDic;
        private event UnityAction m_AutoReleaseEvent;

        /// <summary>
        /// Fetched from the framework on first use, then cached.
        /// </summary>
        private IResourcesManager m_IResourcesManager
        {
            get
            {
                if (_IResourcesManager == null)
                {
                    _IResourcesManager = GameFrameworkEntry.GetGameFrameworkModle<IResourcesManager>(this);
                }

                return _IResourcesManager;
            }
        }
        public GameObjectPool()
        {
            m_ObjectDic = new Dictionary<string, Stack<GameObject>>();
            m_ParentDic = new Dictionary<string, Transform>();
            this.m_PoolParent = new GameObject("GameObjectPool").transform;
            Utils.Reset(m_PoolParent);
            Common.DontDestroyOnLoad(m_PoolParent);
        }

        //从池中取出对象
        public GameObject Get(string resPath, Transform parent = null, UnityAction<GameObject> OnGet = null)
        {
            // The key is the last path segment: "UI/Effects/Hit" gives "Hit".
            var path = resPath.Split('/');
            return GetObject( path[path.Length - 1], resPath, parent, OnGet);
        }

        //从池中取出对象
        public GameObject Get(string type, string resPath, Transform parent = null, UnityAction<GameObject> OnGet = null)
        {
            return GetObject(type, resPath, parent, OnGet);
        }

        private GameObject GetObject(string type, string resPath = null, Transform parent = null,
            UnityAction<GameObject> OnGet = null)
        {
            GameObject obj = null;
            if (!m_ObjectDic.ContainsKey(type))
            {
                //栈队列
                m_ObjectDic[type] = new Stack<GameObject>();
                // Each type gets a holder named type + "Pool" under the root, the default parent
                // for new instances.
                m_ParentDic.Add(type, new GameObject(type + "Pool").transform);
                m_ParentDic[type].parent = m_PoolParent;
                Utils.Reset(m_ParentDic[type]);
            }

            // 若栈队列对象为0则创建新的实例不是则取出对象
            if (m_ObjectDic[type].Count == 0)
            {
                if (string.IsNullOrEmpty(resPath))
                {
                    Debug.LogError("指定路径不存在");
                    return null;
                }
                obj = m_IResourcesManager.LoadAsset<GameObject>(resPath, parent ?? m_ParentDic[type]);
                Utils.ResetLocal(obj.transform);
            }
            else
            {
                obj = m_ObjectDic[type].Pop();
                // A popped entry compares equal to null when its object was destroyed while
                // pooled; a fresh instance is then loaded instead.
                if (obj == null)
                {
                    obj = m_IResourcesManager.LoadAsset<GameObject>(resPath, parent ?? m_ParentDic[type]);
                    Utils.ResetLocal(obj.transform);
                }
                if (parent != null)
                {
                    obj.transform.SetParent(parent);
                }

                // Reused objects are moved to the end of their parent's children and activated;
                // newly loaded ones do not pass through here.
                obj?.transform.SetAsLastSibling();
                obj?.SetActive(true);
            }

            OnGet?.Invoke(obj);

            return obj;
        }

        public void Release<T>(IList<T> list) where T: Component
        {
            // Walks backwards so RemoveAt never shifts items not yet visited; the list ends empty.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                Release(list[i].gameObject);
                list.RemoveAt(i);
            }
        }

        //将对象扔回池中
        public void Release(string type, GameObject element, UnityAction<GameObject> OnRelease = null)
        {
            ReleaseObject(type, element, OnRelease);
        }
    
        public void Release(GameObject element, UnityAction<GameObject> OnRelease = null)
        {
            // The key is the name minus its last seven characters, the "(Clone)" suffix Unity's
            // Instantiate adds: "Hit(Clone)" becomes "Hit", so the name must still end in that
            // suffix.
            ReleaseObject(element.name.Substring(0, element.name.Length - 7), element, OnRelease);
        }

        //将对象扔回池中
        private void ReleaseObject(string type, GameObject element, UnityAction<GameObject> OnRelease = null)
        {
            // Inactive elements count as already released and are ignored; past that, a repeat
            // release is only detected when the element sits on top of its stack.
            if (!element.activeSelf) return;
            if (m_ObjectDic[type].Count > 0 && m_ObjectDic[type].Peek() == element)
            {
                Debug.LogError("Internal error. Trying to destroy object that is already released to pool.");
                return;
            }

            // OnRelease runs while the element is still active.
            OnRelease?.Invoke(element);

            element?.SetActive(false);

            if (element != null)
            {
                m_ObjectDic[type].Push(element);
            }
        }

        public void Clear()
        {
            m_AutoReleaseEvent?.Invoke();
        }

        public void AddAutoReleaseEvent(UnityAction action)
        {
            m_AutoReleaseEvent += action;
        }

        public void RemoveAutoReleaseEvent(UnityAction action)
        {
            m_AutoReleaseEvent -= action;
        }
    }
}
