/*
 * Decides whether the game has network by combining Unity's reachability flag with a ping
 * heartbeat to the first IP address resolved from Host. Init registers MonoUpdate with MonoManager
 * and starts the DNS lookup on a background task. MonoUpdate runs at most every 0.1 s and retries
 * the lookup every second until it succeeds. After that, each MonoUpdate refreshes _IsConnected
 * and calls HeartBeat. HeartBeat keeps one Ping pending, pushes a deadline forward when a ping
 * answers, and broadcasts NetStatus each time _networding flips. The background task and the main
 * thread share isIpHostInfo, isRuning and _myIPAddressStr.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Framework
{
    public class NetConnected : SingletonBase<NetConnected>
    {
        /// <summary>
        /// The host that the heartbeat resolves and pings; a setting, so a run can point it elsewhere.
        /// </summary>
        public static string Host = "www.baidu.com";
        /// <summary>
        /// 连接状态
        /// </summary>
        private bool   _IsConnected;

        /// <summary>
        /// 心跳超时 单位毫秒
        /// </summary>
        private ulong _heartBeatTimeout;

        /// <summary>
        /// IP地址
        /// </summary>
        private System.Net.IPAddress _myIPAddress;

        /// <summary>
        /// IP地址 字符串
        /// </summary>
        private string _myIPAddressStr;

        /// <summary>
        /// The one pending ping; null means the next HeartBeat creates a fresh one.
        /// </summary>
        Ping _ping = null;
        /// <summary>
        /// 心跳延迟时间
        /// </summary>
        private float _pingDelayTime;

        /// <summary>
        /// The unscaled time before which MonoUpdate returns at once.
        /// </summary>
        private float _monoNextTime;

        /// <summary>
        /// 是否网络连接
        /// </summary>
        private bool _networding;

        /// <summary>
        /// The heartbeat deadline in unscaled seconds; passing it marks the service as lost.
        /// </summary>
        private float _curHeartBeatEndTime;

        /// <summary>
        /// Set by the background task once DNS succeeds; nothing here sets it back to false after
        /// Init.
        /// </summary>
        private bool isIpHostInfo = false;

        /// <summary>
        /// True only while reachability says online and the heartbeat deadline has not lapsed.
        /// </summary>
        public bool HasNet => _IsConnected && _networding;


        public override void Init()
        {
            base.Init();
            _heartBeatTimeout = 2000;
            // Starting true means the first lapse broadcasts false exactly once.
            _networding = true;
            MonoSingleton<MonoManager>.Instance.AddUpdateListener(MonoUpdate);
            // First deadline is 2000 ms / 1000f = 2 s after Init, and it is pushed on while the
            // host is looked up, which gives the first ping time to finish.
            _curHeartBeatEndTime = Time.unscaledTime + _heartBeatTimeout / 1000f;
            isIpHostInfo = false;
            // Clearing both flags lets the lookup below start even if Init runs again.
            isRuning = false;
            InitIpHostInfo();
        }

        private bool isRuning = false;
        /// <summary>
        /// Returns at once if the address is already known or a lookup is running, so repeated
        /// calls from MonoUpdate start at most one task at a time.
        /// </summary>
        private void InitIpHostInfo()
        {
            if (isIpHostInfo)
                return;
            if(isRuning)
                return;
            isRuning = true;
            Task.Run(() =>
            {
                MonoSingleton<TimeManager>.Instance.StartStopwatch(100, true, "default");
                try
                {
                    var ipHostInfo = System.Net.Dns.GetHostEntry(Host);

                    // An empty AddressList throws here, which the catch handles like any other
                    // failure.
                    _myIPAddress = ipHostInfo.AddressList[0];
                    _myIPAddressStr = _myIPAddress.ToString();
                    Debug.Log(_myIPAddressStr);
                    isIpHostInfo = true;
                }
                catch (Exception e)
                {
                    // isIpHostInfo stays false, so MonoUpdate starts another lookup about a second
                    // later.
                    Debug.LogError(" InitIpHostInfo : " + e.Message);
                }
                MonoSingleton<TimeManager>.Instance.EndStopwatch(100, true, "");
                // This runs after both success and failure, because the catch swallows the
                // exception.
                isRuning = false;
            });
        }

        public void MonoUpdate()
        {
            // Uses unscaled time, so pausing with timeScale does not stop the checks.
            if (Time.unscaledTime <= _monoNextTime) return;
            _monoNextTime = Time.unscaledTime + 0.1f;

            InitIpHostInfo();
            if (!isIpHostInfo)
            {
                // While no address is known, the next attempt waits one second instead of 0.1 s.
                _monoNextTime = Time.unscaledTime + 1;
                _curHeartBeatEndTime = Time.unscaledTime + _heartBeatTimeout / 1000f;
                return;
            }
            // Runs before HeartBeat so the lost check there sees current reachability.
            CheckNetworkSignal();
            HeartBeat();
        }

        /// <summary>
        /// 服务端监控客户端是否断开
        /// </summary>
        public void HeartBeat()
        {
            if (_ping == null)
            {
                _ping = new Ping(_myIPAddressStr);
            }

            // A finished ping is read, destroyed and dropped, so the next call sends a new one.
            if (_ping is {isDone: true})
            {
                _pingDelayTime = _ping.time;
                _ping.DestroyPing();
                _ping = null;
                // Each answered ping pushes the deadline 2 s out, so a failed ping (time -1) or one
                // that never completes lets it lapse.
                if (_pingDelayTime >= 0)
                {
                    _curHeartBeatEndTime = Time.unscaledTime + _heartBeatTimeout / 1000f;
                }
            }

            if (Time.unscaledTime > _curHeartBeatEndTime || !_IsConnected)
            {
                // Broadcasts only on the change from online to offline, not on every lost tick.
                if (_networding)
                {
                    _networding = false;
                    EventManager.Instance.BroadCastEvent(GameEventType.NetStatus, _networding);
                    Debug.LogError("服务丢失");
                }

                // While the service is lost, any pending ping is discarded every 2 s. For example,
                // loss at t=10 resets at once because this field starts at 0, and the next reset
                // comes at 12.
                if (Time.unscaledTime > _curLostRetryEndTime)
                {
                    if (_ping != null)
                    {
                        _ping.DestroyPing();
                    }
                    _ping = null;
                    _curLostRetryEndTime = Time.unscaledTime + _heartBeatTimeout / 1000f;
                    Debug.LogError(">>>>>>>>>>>>服务丢失 _IsConnected :" + _IsConnected);
                }
            }
            else
            {
                // Recovery needs a renewed deadline and reachability; true is broadcast once per
                // change.
                if (!_networding)
                {
                    _networding = true;
                    Debug.LogError("重连");
                    EventManager.Instance.BroadCastEvent(GameEventType.NetStatus, _networding);
                }
            }
        }

        private float _curLostRetryEndTime;
        /// <summary>
        /// 与服务器监控连接状态
        /// </summary>
        /// <returns></returns>
        public bool CheckNetworkSignal()
        {
            // NotReachable and any unknown value count as offline; carrier data and LAN count as
            // online. The result is stored and also returned.
            switch (Application.internetReachability)
            {
                case NetworkReachability.NotReachable:
                    _IsConnected = false;
                    break;
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    _IsConnected = true;
                    break;
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    _IsConnected = true;
                    break;
                default:
                    _IsConnected = false;
                    break;
            }

            return _IsConnected;
        }
    }
}
