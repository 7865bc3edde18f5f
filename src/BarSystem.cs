/*
 * Colours one bar image per point and, from Update each frame, shows the win panel and zeroes the
 * player's speed once counter reaches two.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BarSystem : MonoBehaviour
{
    [SerializeField] private Image[] Bars;
    [SerializeField] private Color PointColor;
    [SerializeField] public int IndexBar;
    public GameObject WinPanel;
    public int counter;
    public player Player;

    void Start()
    {
    }
    private void Update()
    {
        Win();
    }
    public void AddPoint()
    {
        Bars[IndexBar].color = PointColor;
        // IndexBar stops at the last image, so later points recolour that image again.
        if (IndexBar < Bars.Length - 1)
            IndexBar++;
        counter++;
    }
    public void Win()
    {
        if (counter == 2)
        {
            WinPanel.SetActive(true);
            Player.MoveSpeed = 0;
        }
    }

}
