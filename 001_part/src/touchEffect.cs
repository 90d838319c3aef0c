/*
 * Shows a touch marker that follows the pointer and shows a random idle comment when the pointer
 * has been left alone. A press hides the tutorial object, shows touchObj at the pointer and pauses
 * the idle timer. A release restarts the timer from the current time, and timeCHK then checks it
 * each frame while this object is active.
 */
using UnityEngine;

[System.Serializable]
public class touchEffect : MonoBehaviour {
    public GameObject tutorialObj;
    public GameObject touchObj;
    public Camera Effect2DCamera;
    public Ray ray;
    public float startDestroy;
    public GameObject[] waitingComments;
    public float oldTime;
    public uint startWaitingComments = 5;
    public bool enableWaitingTimer = true;

    public virtual void Start() {

    }

    public virtual void Update() {
        if (Input.GetMouseButtonDown(0))
        {
            if (tutorialObj.active == true)
                setDisableTutorialObj();
            setEnableActiveTouchObj();

            ray = Effect2DCamera.ScreenPointToRay(Input.mousePosition);
            // ray.origin is the pointer's point on the camera's near plane, so touchObj sits at
            // the front of the Effect2DCamera view.
            touchObj.transform.position = ray.origin;
            enableWaitingTimer = false;
        }
        if (Input.anyKey)
        {
            ray = Effect2DCamera.ScreenPointToRay(Input.mousePosition);
            touchObj.transform.position = ray.origin;
            {
                // While any key or button is held, the marker is drawn 0.5 units above the
                // pointer.
                float _y = touchObj.transform.position.y + 0.5f;
                var __y = touchObj.transform.position;
                __y.y = _y;
                touchObj.transform.position = __y;
            }
        }
        if (Input.GetMouseButtonUp(0)) {
            setStartWaitingTimer();
            enableWaitingTimer = true;
        }

        // 터치가 활성화가 되었을 때 타이머를 사용하도록
        if (gameObject.active)     //배경객체 활성화 여부를 판단
            if (enableWaitingTimer) //객체가 터치조작이 오면 객체의 타이머를 정지
                timeCHK();
    }

    // tutorialObj 활성화
    public virtual void setEnableTutorialObj() {
        tutorialObj.active = true;
    }
    public virtual void setDisableTutorialObj() {
        tutorialObj.active = false;
    }

    // touchObj 활성화
    public virtual void setEnableActiveTouchObj() {
        touchObj.active = true;
    }
    public virtual void setDisableActiveTouchObj() {
        touchObj.active = false;
    }

    // 타이머를 시작할 시간을 셋팅
    public virtual void setStartWaitingTimer() {
        oldTime = Time.time;
    }

    // 화면 중앙으로 touchObj의 위치를 재설정
    public virtual void resetPositionTouchObj() {
        // The marker is placed at the screen centre on the camera's near plane and then moved 1
        // unit toward negative z.
        ray = Effect2DCamera.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 1));
        touchObj.transform.position = ray.origin;
        {
            float _z = touchObj.transform.position.z - 1f;
            var __z = touchObj.transform.position;
            __z.z = _z;
            touchObj.transform.position = __z;
        }
    }

    // 지금 시간(time)을 체크하여, startWaitingComments초가 지나면 랜덤하게 하나를 보여주고 타임을 재설정한다.
    public virtual void timeCHK() {
        // With the default of 5 seconds, a release at time 10 shows a comment at 15 and another at
        // 20, each time re-stamping oldTime. Comments that have been shown stay active, since
        // nothing here hides them.
        if (oldTime + startWaitingComments <= Time.time) {
            int randNum = UnityEngine.Random.Range(0,waitingComments.Length);
            waitingComments[randNum].active = true;
            setStartWaitingTimer();
        }
    }
}
