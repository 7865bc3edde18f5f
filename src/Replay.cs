/*
 * Button handlers that load scenes by build index: replay loads 1, Return loads 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Replay : MonoBehaviour
{
 public void replay()
    {
        SceneManager.LoadScene(1);
    }
    public void Return()
    {
        SceneManager.LoadScene(0);
    }
}
