using UnityEngine;

public class ClipEventTest : MonoBehaviour{

    // Start is called before the first frame update
    void Start(){

        // Throws if no object is named "Wukong".
        Animator animator = GameObject.Find("Wukong").GetComponent<Animator>();
        // Both events go on the same "run" clip at the same time, so both methods fire when it
        // ends.
        AnimationEventHelper.AddLastFrameEvent<AEventBase> (animator, "run", "printTime");
        AnimationEventHelper.AddLastFrameEvent<AEventBase> (animator, "run", "haha");
    }

    // Update is called once per frame
    void Update(){
        
    }
}
