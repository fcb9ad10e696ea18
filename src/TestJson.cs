using LitJson;
using UnityEngine;

public class TestJson : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Load returns null when AllJsonDatas/123 is missing, so reading .text then throws.
        string jsonStr = Resources.Load<TextAsset>("AllJsonDatas/123").text;

        Debug.Log(jsonStr);
        
        JsonData jsonData1 = JsonMapper.ToObject(jsonStr);
        
        Debug.Log("---123---------");
        
        // Expects the nesting message, then data, then uid; a missing key makes the indexer throw.
        JsonData jsonData2 = jsonData1["message"];
        
        Debug.Log("---2222---------");
        
        JsonData jsonData3 = jsonData2["data"];
        
        Debug.Log("---333---------");
        
        JsonData jsonData4 = jsonData3["uid"];
        
        Debug.Log(jsonData4.ToString() );
        Debug.Log(jsonData4.ToJson() );
        // Parsing the text form accepts a uid stored either as an int or as a long.
        long uid = long.Parse(jsonData4.ToString());
        
        
        // The cast requires avatarUrl to be a JSON string.
        string str = (string)jsonData1["message"]["data"]["avatarUrl"];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
