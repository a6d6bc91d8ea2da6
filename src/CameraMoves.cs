/*
 * Moves a camera along a chain of transforms once per run: BeginCameraMove, called from Start,
 * resets the timer and sets the moving flag. Each Update then evaluates AnimCurve at elapsed time
 * divided by CameraMoveDuration to pick a point on the chain, until the duration has passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraMoves : MonoBehaviour {
    #region UnityEditor
    public AnimationCurve AnimCurve;
    public float CameraMoveDuration = 1.0f;
    public Camera CameraForMove;
    public List<Transform> CameraPositions;
    
    #endregion

    #region member variable
    bool IsMoving = false;

    float mLerpTimer;
    #endregion
    void Awake () {
	
	}

    void Start()
    {
        BeginCameraMove();
    }

    public void BeginCameraMove()
    {
        IsMoving = true;
        mLerpTimer=0.0f;
    }
	// Update is called once per frame
	void Update () 
    {
        if (IsMoving)
        {
            CameraMove();
        }
	}

    private void CameraMove()
    {
        float normalTime=0.0f;
        normalTime = mLerpTimer / CameraMoveDuration;
        float curveTime = AnimCurve.Evaluate(normalTime);

        Vector3 position = new Vector3();
        Vector3 rotation = new Vector3();

        // The curve value is spread over Count-1 segments. With 3 transforms and curveTime 0.75,
        // 0.75*2=1.5 gives segment 1→2 at t=0.5. At curveTime 1, index1 is clamped and t is 0, so
        // the camera rests on the last transform.
        int index0 = (int)(curveTime * (CameraPositions.Count - 1));
        int index1 = index0 + 1;
        if (index1 >= CameraPositions.Count)
        {
            index1 = CameraPositions.Count - 1;
        }
        position = Vector3.Lerp(CameraPositions[index0].position, CameraPositions[index1].position, (curveTime * (CameraPositions.Count - 1)) % 1  );
        rotation = Quaternion.Slerp(CameraPositions[index0].rotation, CameraPositions[index1].rotation, (curveTime * (CameraPositions.Count - 1)) % 1).eulerAngles;
        CameraForMove.transform.position = position;
        CameraForMove.transform.eulerAngles = rotation;

        mLerpTimer += Time.deltaTime;

        if (mLerpTimer > CameraMoveDuration)
        {
            IsMoving = false;
        }
    }
}
