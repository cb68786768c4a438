/*
 * Reads typed commands from an input field and sends single-value updates through HttpsController.
 * Every 30th frame it compares the field text with the last text it checked. When the text has
 * changed, it looks for a keyword, a number and "end", separated by single spaces. gold, morale,
 * hp, hunger and mood map to SigleGold, SigleMorale, SigleHP, SigleHunger and SigleSprite. A valid
 * command clears the field and deactivates this GameObject; any other text is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 无敌开启与作弊
/// </summary>
public class InvincibleModel : MonoBehaviour
{

    public InputField inputField;
    public Text placeholderText;
    public Text inputText;

    private string inputStr;

    void Start () {
    }

    void OnEnable()
    {
        // Shows the platform TokenID as the placeholder each time the panel is enabled.
        placeholderText.text = "ID:" +  SingletonMono<PlatformHelper>.Instance.TokenID;
    }

	void Update()
    {
        // The text is checked every 30 frames, which is about half a second at 60 fps, rather than
        // every frame.
        if(Time.frameCount % 30 == 0) {
            // inputStr caches the last text checked. Unchanged or already-rejected text is not
            // parsed again until the user edits it.
            if (inputStr == inputText.text) {
                return;
            }
            inputStr = inputText.text;
            if (string.IsNullOrEmpty(inputStr)) {
                return;
            }       
            // The Contains tests only pick a branch. Text that enters a branch but fails its
            // checks returns at once without trying the later branches.
            if (inputStr.Contains("gold") && inputStr.Contains("end")) {
                // Splits on single spaces. "gold 500 end" gives three parts and passes; "gold  500
                // end", with two spaces, gives four and is ignored.
                string[] strs = inputStr.Split(' ');
                if (strs.Length != 3) {
                    return;
                }
                if (strs[0] != "gold" || strs[2] != "end") {
                    return;
                }
                int value;
                // ArithmeticHelper.isNumberic checks and converts the number. If it rejects
                // strs[1], nothing is sent.
                if (Singleton<ArithmeticHelper>.Instance.isNumberic(strs[1], out value)) {
                    Debug.Log("isNumberic_Gold:" + value);
                    SingletonMono<HttpsController>.Instance.SigleSend(SigleMsgType.SigleGold, value);
                    Debug.Log("inputText:" + inputText.text);
                    // Clearing both the field and inputStr before hiding the panel means it is
                    // empty the next time it opens.
                    inputField.text = string.Empty;
                    inputStr = string.Empty;
                    gameObject.SetActive(false);
                } else {
                    return;
                }
            }
            else if (inputStr.Contains("morale") && inputStr.Contains("end")) {
                string[] strs = inputStr.Split(' ');
                if (strs.Length != 3) {
                    return;
                }
                if (strs[0] != "morale" || strs[2] != "end") {
                    return;
                }
                int value;
                if (Singleton<ArithmeticHelper>.Instance.isNumberic(strs[1], out value)) {
                    Debug.Log("isNumberic_Morale:" + value);
                    SingletonMono<HttpsController>.Instance.SigleSend(SigleMsgType.SigleMorale, value);
                    Debug.Log("inputText:" + inputText.text);
                    inputField.text = string.Empty;
                    inputStr = string.Empty;
                    gameObject.SetActive(false);
                } else {
                    return;
                }
            }
            else if (inputStr.Contains("hp") && inputStr.Contains("end")) {
                string[] strs = inputStr.Split(' ');
                if (strs.Length != 3) {
                    return;
                }
                if (strs[0] != "hp" || strs[2] != "end") {
                    return;
                }
                int value;
                if (Singleton<ArithmeticHelper>.Instance.isNumberic(strs[1], out value)) {
                    Debug.Log("isNumberic_hp:" + value);
                    SingletonMono<HttpsController>.Instance.SigleSend(SigleMsgType.SigleHP, value);
                    inputStr = string.Empty;
                    inputField.text = string.Empty;
                    gameObject.SetActive(false);
                } else {
                    return;
                }
            }
            else if (inputStr.Contains("hunger") && inputStr.Contains("end")) {
                string[] strs = inputStr.Split(' ');
                if (strs.Length != 3) {
                    return;
                }
                if (strs[0] != "hunger" || strs[2] != "end") {
                    return;
                }
                int value;
                if (Singleton<ArithmeticHelper>.Instance.isNumberic(strs[1], out value)) {
                    Debug.Log("isNumberic_hunger:" + value);
                    SingletonMono<HttpsController>.Instance.SigleSend(SigleMsgType.SigleHunger, value);
                    inputStr = string.Empty;
                    inputField.text = string.Empty;
                    gameObject.SetActive(false);
                } else {
                    return;
                }
            }
            else if (inputStr.Contains("mood") && inputStr.Contains("end")) {
                string[] strs = inputStr.Split(' ');
                if (strs.Length != 3) {
                    return;
                }
                if (strs[0] != "mood" || strs[2] != "end") {
                    return;
                }
                int value;
                if (Singleton<ArithmeticHelper>.Instance.isNumberic(strs[1], out value)) {
                    Debug.Log("isNumberic_mood:" + value);
                    // The mood command sends SigleSprite, which SigleSend posts as mSprit.
                    SingletonMono<HttpsController>.Instance.SigleSend(SigleMsgType.SigleSprite, value);
                    inputStr = string.Empty;
                    inputField.text = string.Empty;
                    gameObject.SetActive(false);
                } else {
                    return;
                }
            }
        }
	}
}
