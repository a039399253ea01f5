/*
 * Shows a one-time tutorial hint for certain levels. On Start it reads the current level from
 * game_controller, then places and rotates the first child (the pointer), sets the hint text,
 * pauses play by setting the game status to Tutorial, and stores an id. Levels without a hint
 * deactivate the object. When ClickBtn is called, play resumes. Ids 2, 3 and 5 then run that
 * hint's action, and any other id hides the hint.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Tutorial : MonoBehaviour
{
    private int id;
    public GameObject Canvas;
    public TextMeshProUGUI tuto;

    void Start()
    {
        switch (game_controller.current.current_level)
        {
            case 1://ném đạn lần đầu
                // The z of the vector is not a depth. SetTutorial applies it as the pointer's z
                // rotation in degrees.
                SetTutorial(new Vector3(-140f, 170f, 250f));
                // Only this first hint scales the pointer's second child to 100. Every other case
                // resets it to 1.
                this.transform.GetChild(0).GetChild(1).localScale = new Vector2(100f, 100f);//size ban dau
                tuto.text = "Tap where you want to throw";
                this.id = 1;
                break;
            case 2://thay đổi đạn đầu tiên
                SetTutorial(new Vector3(-150f, -460f, 90f));
                this.transform.GetChild(0).GetChild(1).localScale = new Vector2(1f, 1f);
                tuto.text = "Tap here to switch bubbles";
                this.id = 2;
                break;
            case 3://dùng boost
                SetTutorial(new Vector3(170f, -590f, 90f));
                this.transform.GetChild(0).GetChild(1).localScale = new Vector2(1f, 1f);
                tuto.text = "Tap here to get boost items";
                this.id = 3;
                break;
            case 4://phóng đạn trong game
                SetTutorial(new Vector3(-360f, 140f, 230f));
                // This overrides the 230 degrees that SetTutorial just applied, so the final
                // rotation is -50.
                this.transform.GetChild(0).localRotation = Quaternion.Euler(0f, 0f, -50f);
                this.transform.GetChild(0).GetChild(1).localScale = new Vector2(1f, 1f);
                tuto.text = "Bounce off walls to make skill shots";
                this.id = 4;
                break;
            case 5://mua boost
                // This case does not call SetTutorial, so the status is set by hand below. The
                // pointer goes to the world position of the third child under Items, shifted 0.5
                // units right.
                this.transform.GetChild(0).position =
                    GameObject.Find("Canvas").transform.Find("Items").GetChild(2).position + new Vector3(0.5f, 0f, 0f);
                this.transform.GetChild(0).localRotation = Quaternion.Euler(0f, 0f, 0f);
                GamePlay.Instance.GameStatus = GameState.Tutorial;
                this.transform.GetChild(0).GetChild(1).localScale = new Vector2(1f, 1f);
                tuto.text = "Tap here to get boost Items";
                this.id = 5;
                break;
            case 61://remove chain
                SetTutorial(new Vector3(0f, 80f, 250f));
                this.transform.GetChild(0).GetChild(1).localScale = new Vector2(1f, 1f);
                tuto.text = "Tap here to break the chain!";
                // Uses id 1 rather than 61, so ClickBtn takes the default branch and hides the
                // hint.
                this.id = 1;
                break;
            default:
                this.gameObject.SetActive(false);
                this.id = 0;
                break;
        }
    }

    /// <summary>
    /// The x and y of pos become the local position, and z becomes the z rotation. For example,
    /// (-150, -460, 90) places the pointer at (-150, -460) turned 90 degrees.
    /// </summary>
    public void SetTutorial(Vector3 pos)
    {
        this.transform.GetChild(0).localPosition = new Vector2(pos.x, pos.y);
        this.transform.GetChild(0).localRotation = Quaternion.Euler(0f, 0f, pos.z);
        GamePlay.Instance.GameStatus = GameState.Tutorial;
    }

    public void ClickBtn()
    {
        GamePlay.Instance.GameStatus = GameState.Playing;
        switch (this.id)
        {
            case 2:
                mainscript.Instance.ChangeBoost();
                break;
            case 3:
                Canvas.GetComponent<AnimationManager>().ThreeBallsBoost();
                break;
            case 5:
                mainscript.Instance.clickItemFree(2);
                // Concatenating with "" makes the key the enum member's name, and its stored value
                // is reset to 0.
                PlayerPrefs.SetInt("" + BoostType.RedBallBoost, 0);
                break;
            default:
                this.gameObject.SetActive(false);
                this.id = 0;
                break;
        }
    }
}
