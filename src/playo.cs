/*
 * Button handler that loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class playo : MonoBehaviour
{
    public  void playy()
    {
        SceneManager.LoadScene(1);
    }

    
}
