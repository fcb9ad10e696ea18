/*
 * Loads a JSON text asset from Resources and parses it with LitJson. It then walks message, data
 * and uid, logging a marker between steps so a failing lookup can be located.
 */
using LitJson;
using UnityEngine;

public class TestJson : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        string jsonStr = Resources.Load<TextAsset>("AllJsonDatas/123").text;

        Debug.Log(jsonStr);
        
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
        
        Debug.Log("---123---------");
        
        JsonData message = jsonData["message"];
        
        Debug.Log("---2222---------");
        
        JsonData data = message["data"];
        
        Debug.Log("---333---------");
        
        JsonData uidData = data["uid"];
        
        Debug.Log(uidData.ToString() );
        Debug.Log(uidData.ToJson() );
        // uid is parsed from its text form, so it works whether the JSON holds it as a string or a
        // number.
        long uid = long.Parse(uidData.ToString());
        
        
        // Indexes the same path in one chain and casts the node to string.
        string avatarUrl = (string)jsonData["message"]["data"]["avatarUrl"];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
