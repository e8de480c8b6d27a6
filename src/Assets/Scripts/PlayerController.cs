/*
 * Rolls the ball with physics force from the input axes and reacts to trigger tags. Normal pickups
 * count toward a win, bonus pickups add 100 score, and both Kill Pickup and Void cost a life.
 * Start finds the GameManager by its GameController tag. The script then edits that manager's
 * fields directly and saves them to PlayerPrefs when the level is won or lost. Winning or dying
 * freezes the body by making it kinematic and shows a panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    private Rigidbody rb;
    private int count;

    public int NumberOfPickups;
    public float speed;
    public Text countText;
    public Text winText;
    public GameObject deadPanel;
    public GameObject winPanel;
    private GameManager gamemanager;

    public AudioClip pickUpSound;
    public AudioClip killSound;
    public AudioClip bonusSound;
    public AudioClip loopEnd;
    public AudioSource music;
    // Start is called before the first frame update
    void Start()
    {

        rb = GetComponent<Rigidbody>();

        gamemanager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();

        // The body must not be kinematic for AddForce to move it. The win and death paths set it
        // back to kinematic to freeze the ball.
        rb.isKinematic = false;
        deadPanel.SetActive(false);
        winPanel.SetActive(false);

        count = 0;
        SetCountText();
        winText.text = string.Empty;
    }

    public void FixedUpdate()
    {
        float moveHorizontal = Input.GetAxis("Horizontal");
        float moveVertical = Input.GetAxis("Vertical");

        Vector3 movement = new Vector3(moveHorizontal, 0.0f, moveVertical);

        // Input.GetAxis gives values from -1 to 1, so each axis pushes with up to speed. For
        // example, full right input with speed 10 gives a force of (10, 0, 0) on every physics
        // step.
        rb.AddForce(movement * speed);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Pick Up"))
        {
            other.gameObject.SetActive(false);
            count = count + 1;
            gamemanager.score = gamemanager.score + 1;
            SetCountText();
            GetComponent<AudioSource>().PlayOneShot(pickUpSound);
        }

        
        else if (other.gameObject.CompareTag("Bonus Pickup"))
        {
            other.gameObject.SetActive(false);
            gamemanager.score = gamemanager.score + 100;
            GetComponent<AudioSource>().PlayOneShot(bonusSound);
        }

        else if (other.gameObject.CompareTag("Kill Pickup"))
        {
            // The life is taken before the branch, so GameOver sees the new total and shows its
            // panel once lives reach 0.
            gamemanager.lives = gamemanager.lives - 1;
            other.gameObject.SetActive(false);
            GetComponent<AudioSource>().PlayOneShot(killSound);
            music.Stop();
            
            GetComponent<AudioSource>().PlayOneShot(loopEnd);
            // On the first cube death in a run, kill goes from 1 to 0 and the cube-specific
            // message is saved and shown. Every later cube death shows the generic message.
            if (gamemanager.kill == 1)
            {
                gamemanager.kill = gamemanager.kill - 1;
                SetKillText();
            }
            else
            {
                SetDeadText();
            }
        }
        else if (other.gameObject.CompareTag("Void"))
        {
            gamemanager.lives = gamemanager.lives - 1;
            GetComponent<AudioSource>().PlayOneShot(killSound);
            music.Stop();
            GetComponent<AudioSource>().PlayOneShot(loopEnd);
            if (gamemanager.fell == 1)
            {
                gamemanager.fell = gamemanager.fell - 1;
                SetFellText();
            }
            else
            {
                SetDeadText();
            }
        }
    }

    void SetCountText()
    {

        countText.text = "Count: " + count.ToString() + "/" + NumberOfPickups;

        // The win fires when the last pickup is collected, for example on the 12th when
        // NumberOfPickups is 12. If NumberOfPickups is 0, the call in Start already counts as a
        // win.
        if (count >= NumberOfPickups)
        {

            winText.text = "You Win!";
            rb.isKinematic = true;
            // Saving the next level index lets Continue load the following scene. Only level and
            // score are saved here.
            gamemanager.level = gamemanager.curlev + 1;
            PlayerPrefs.SetInt("level", gamemanager.level);
            PlayerPrefs.SetInt("score", gamemanager.score);
            winPanel.SetActive(true);
            music.Stop();
            GetComponent<AudioSource>().PlayOneShot(loopEnd);
        }
    }

    void SetDeadText()
    {
        // Only lives is saved, so kill and fell keep their earlier stored values.
        PlayerPrefs.SetInt("lives", gamemanager.lives);
        winText.text = "You Died!! Again!!!";
        rb.isKinematic = true;
        deadPanel.SetActive(true);
    }

    void SetKillText()
    {
        PlayerPrefs.SetInt("lives", gamemanager.lives);
        PlayerPrefs.SetInt("kill", gamemanager.kill);
        winText.text = "You should not run into the pink cubes, You Died!!";
        rb.isKinematic = true;
        deadPanel.SetActive(true);
    }

    void SetFellText()
    {
        PlayerPrefs.SetInt("lives", gamemanager.lives);
        PlayerPrefs.SetInt("fell", gamemanager.fell);
        winText.text = "You should not roll into holes, You Died!!";
        rb.isKinematic = true;
        deadPanel.SetActive(true);
    }
}
