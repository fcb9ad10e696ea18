using System.Net;
using UnityEngine;
using UnityEngine.UI;

public class pingTest2 : MonoBehaviour
{
   	private Ping ping;
	private float delayTime;
	private float pingEndTime;

	private void Awake()
	{
		this.SendPing();
	}

	void Start () {
    }
    private  string IP = "192.168.1.1";
    public string Host = "www.baidu.com";
    // Update is called once per frame
    void Update()
    {
		// When a ping completes, or has no answer after 2 s, its time (-1 without an answer) is
		// stored and the next ping is scheduled 0.1 s later, forming a loop.
		if (this.ping != null && (this.ping.isDone || Time.time > this.pingEndTime))
		{
			this.delayTime = this.ping.time;
			this.ping.DestroyPing();
			this.ping = null;
   			Debug.Log(">>>>>>>>>>>123123123123");
			base.Invoke("SendPing", 0.1f);
		}
    }

  		private void SendPing()
		{
		    // Host resolved synchronously; the first address returned is pinged.
		    IPAddress ipAddress = Dns.GetHostEntry(Host).AddressList[0];
            Debug.Log(ipAddress.ToString());
            this.ping = new Ping(ipAddress.ToString());
            this.pingEndTime = Time.time + 2f;
   			Debug.Log("--------123---");
		}
}
