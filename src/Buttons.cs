/*
 * click2 compares the first label with the first three joks entries: a match on either of the
 * first two adds a bar point, and a match on the third only logs.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Buttons : MonoBehaviour
{
    [SerializeField] public TextMeshProUGUI[] text;
    public string[] joks;
    public BarSystem barSystem;
    public int points;
    public void click1()
    {


    }
    public void click2()
    {
        if (joks[0] == text[0].text)
        {
            barSystem.AddPoint();
            return;
        }
        if (joks[1] == text[0].text)
        {
            barSystem.AddPoint();
            return;
        }
        if (joks[2] == text[0].text)
        {
            Debug.Log("1");
        }
    }

}
