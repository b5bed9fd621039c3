/*
 * On click, sends MethodName to Reciver, with no error if nothing handles it.
 */
using UnityEngine;

public class SASendMessageOnClick : SAOnClickAction
{

    public GameObject Reciver;
    public string MethodName;

    override protected void OnClick() {
     	Reciver.SendMessage(MethodName, SendMessageOptions.DontRequireReceiver);
    }

}
