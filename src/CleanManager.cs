/*
 * A Unity component whose public methods play an "Out" action on an assigned bin object and load a
 * menu scene chosen by the level name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CleanManager : MonoBehaviour
{
    // FIELDS =========================================================================================================

    public GameObject DustBin;
    /// <summary>
    /// nextScene compares this to a fixed name to choose which menu scene to load.
    /// </summary>
    public string levelname;

    // STARTUP ========================================================================================================

    void Start()
    {

    }

    // PUBLIC METHODS =================================================================================================

    public void closeDustBin()
    {
        DustBin.Play("Out", true);

    }

    public void nextScene()
    {
        // Only the exact, case-sensitive "boyShoe" loads Menu1; any other value, including null or
        // empty, loads Menu.
        if(levelname == "boyShoe")
        {
            SceneManager.LoadScene("Menu1");
        }
        else
        {
            SceneManager.LoadScene("Menu");
        }
        

    }

    // UPDATE ==========================================================================================================

    void Update()
    {
    }
}
