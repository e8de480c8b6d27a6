/*
 * Keeps one run's score, lives, the kill and fell flags and the reached level in PlayerPrefs, so
 * they survive scene loads. Start reads the saved values into fields, and the level-end and death
 * paths write them back. StartGame and ResetGame reset the defaults before loading a scene, and
 * Continue loads the saved level by build index. Update redraws the HUD text every frame and
 * toggles pause on Escape. Pausing works by setting Time.timeScale.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    public int score;
    public int lives; 
    public int kill; // needs to get carried across scenes
    public int fell; // needs to get carried across scenes
    public int level; // needs to get carried across scenes
    public Text scoreText;
    public Text livesText;
    public GameObject pausePanel;

    public int curlev;

    // Start is called before the first frame update
    void Start()
    {

        score = PlayerPrefs.GetInt("score");
        lives = PlayerPrefs.GetInt("lives");
        kill = PlayerPrefs.GetInt("kill");
        fell = PlayerPrefs.GetInt("fell");
        // The build index of the running scene. LevelEnd and Quit save it as level, and Quit2
        // saves it plus one, so Continue reopens that scene or the next.
        curlev = SceneManager.GetActiveScene().buildIndex;
        // Level is 0 after StartGame or ResetGame, and the Continue component turns its button off
        // while level is 0.
        level = PlayerPrefs.GetInt("level");


        SetScoreText();
        SetLivesText();
        pausePanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        SetScoreText();
        SetLivesText();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Pause();
        }
    }

    public void LevelEnd()
    {
        PlayerPrefs.SetInt("score", score);
        PlayerPrefs.SetInt("lives", lives);
        PlayerPrefs.SetInt("kill", kill);
        PlayerPrefs.SetInt("fell", fell);
        level = curlev;
        PlayerPrefs.SetInt("level", level);
    }

    public void PlayerDied()
    {
        PlayerPrefs.SetInt("score", score);
        PlayerPrefs.SetInt("lives", lives);
        PlayerPrefs.SetInt("kill", kill);
        PlayerPrefs.SetInt("fell", fell);

    }

    public void StartGame(string sceneName)
    {
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("lives", 3);
        // Kill and fell start at 1. PlayerController takes 1 to mean that the specific death
        // message for that hazard has not been shown yet, and drops the value to 0 after showing
        // it.
        PlayerPrefs.SetInt("kill", 1);
        PlayerPrefs.SetInt("fell", 1);
        PlayerPrefs.SetInt("level", 0);
        SceneManager.LoadScene(sceneName);
    }

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        score = PlayerPrefs.GetInt("score");
        lives = PlayerPrefs.GetInt("lives");
        kill = PlayerPrefs.GetInt("kill");
        fell = PlayerPrefs.GetInt("fell");
    }
    public void Continue()
    {
        SceneManager.LoadScene(level);
        score = PlayerPrefs.GetInt("score");
        lives = PlayerPrefs.GetInt("lives");
        kill = PlayerPrefs.GetInt("kill");
        fell = PlayerPrefs.GetInt("fell");
    }
    public void Quit()
    {
        level = curlev;
        PlayerPrefs.SetInt("level", level);
        SceneManager.LoadScene(22);
    }
    public void Quit2()
    {
        // For example, if curlev is 5, Continue will later load scene 6 instead of 5.
        level = curlev + 1;
        PlayerPrefs.SetInt("level", level);
        SceneManager.LoadScene(22);
    }
    public void ResetGame()
    {
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("lives", 3);
        PlayerPrefs.SetInt("kill", 1);
        PlayerPrefs.SetInt("fell", 1);
        PlayerPrefs.SetInt("level", 0);
        SceneManager.LoadScene(21);
       
    }

    public void Pause()
    {
        // A timeScale of 0 stops FixedUpdate, so the ball gets no force, and it also stalls scaled
        // timers such as WaitForSeconds. Setting it back to 1 resumes both.
        if (pausePanel.activeInHierarchy == false)
        {
            pausePanel.SetActive(true);
            Time.timeScale = 0;
                //pause game
        }
        else
        {
            pausePanel.SetActive(false);
            Time.timeScale = 1;
            // Clearing the UI selection keeps later key or axis input from acting on a menu button
            // that was left selected.
            EventSystem.current.SetSelectedGameObject(null);     
        }
    }

    public void UnPause()
    {
        pausePanel.SetActive(false);
        Time.timeScale = 1;
        EventSystem.current.SetSelectedGameObject(null);
    }


    void SetScoreText()
    {
        scoreText.text = "Score: " + score.ToString();
    }

    void SetLivesText()
    {
        livesText.text = "Lives: " + lives.ToString();
    }
}
