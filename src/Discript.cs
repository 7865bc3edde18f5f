/*
 * Per-object joke data: photo, description, joke text and saved flag.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class Discript : MonoBehaviour
{
    public bool IsSave ;
    public Sprite MyPhoto;
    public string MyJockDis;
    public string MyJock;
}
