/*
 * A Unity component whose Start and Update hooks are empty, so attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
public class 今年目标 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
