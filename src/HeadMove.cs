/*
 * Drives the Cardboard head from the scene object named VR_Head. Start turns phone tracking off
 * and re-enables it one second later through Invoke, while Update copies VR_Head's position and
 * rotation every frame.
 */
using UnityEngine;

public class HeadMove : MonoBehaviour
{
 private CardboardHead head;
 
 void Start()
 {
    head = Camera.main.GetComponent<StereoController>().Head;
    //禁止使用手机来操作方向和位置
    head.trackPosition = false;
    head.trackRotation = false;
    //延时接收方向信号，为头盔调整方向留出时间
    Invoke("TrackHeadOn",1f);
 }
     
       void Update()
       {
           // The lookup happens on every frame. If no object is named VR_Head, Find returns null
           // and this line throws.
           head.transform.position = GameObject.Find("VR_Head").transform.position;
           head.transform.rotation = GameObject.Find("VR_Head").transform.rotation;
       }
     
       void TrackHeadOn()
       {
           head.trackPosition = true;
           head.trackRotation = true;
       }
}
