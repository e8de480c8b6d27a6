using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public GameObject deadPanel;
    public GameObject gameOverPanel;
    public Text winText;
    private GameManager gamemanager;

    // Start is called before the first frame update
    void Start()
    {
        // Expects a GameManager on this same GameObject.
        gamemanager = GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame. At zero lives or fewer, the game-over panel replaces the death
        // panel.
        if(gamemanager.lives <= 0)
        {
            SetGameOverText();
        }
    }

    void SetGameOverText()
    {
        winText.text = "Game Over!!!";
        deadPanel.SetActive(false);
        gameOverPanel.SetActive(true);
    }
}
