/*
 * Loads the scene named by SceneName when Esc is pressed or SceneChange is called, and Close quits
 * the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleScreenButton : MonoBehaviour
{
    public string SceneName;
    public Button campaign;
    public Button multiplayer;
    public Button options;
    public Button exit;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Esc"))
        {
            SceneChange();
        }
    }

    public void SceneChange()
    {
        SceneManager.LoadScene(SceneName);
    }

    public void Close()
    {
        // Application.Quit does nothing inside the Unity editor, so Close only takes effect in a
        // built player.
        Application.Quit();
    }

 IEnumerator waiting()
    {
        yield return new WaitForSeconds(.5f);
        
    }


}
