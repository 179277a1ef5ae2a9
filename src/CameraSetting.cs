/*
 * Fits the game view to a 16:9 design aspect at startup, either by shrinking camera viewports and
 * filling the leftover bars or by widening the main camera's field of view. Awake picks the path
 * from ratioType. Cut runs UpdateResolution, which squeezes each camera's rect along the axis that
 * is too long. When m_objBackScissor is set, it also instantiates two copies of that prefab whose
 * Camera rects cover the two bars, and passes each one's CameraSide a side code. FOV records the
 * main camera's starting field of view before FixedResolution scales from it, so the order of
 * those two steps matters.
 */
using UnityEngine;

public class CameraSetting : MonoBehaviour {

    public enum RatioType
    {
        None,
        Cut, //화면잘라내기.
        FOV //화면 비율에 따라 카메라의 FOV을 조정.
    }

    /// <summary>
    /// None matches no case in Awake, so cameras are left untouched.
    /// </summary>
    public RatioType ratioType = RatioType.FOV;

    /// <summary>
    /// Prefab cloned for each bar; it must carry a Camera, because its rect is set without a null
    /// check, while CameraSide on it is optional.
    /// </summary>
    public GameObject m_objBackScissor;

    CameraSide side_first;
    CameraSide side_second;

    // Use this for initialization
    void Awake () {

        switch (ratioType)
        {
            case RatioType.Cut:
                UpdateResolution();
                break;
            case RatioType.FOV:
                // Must run before FixedResolution, which scales from originFOV; otherwise the
                // field's default of 20 would be used as the base.
                originFOV = Camera.main.fieldOfView;
                FixedResolution();
                break;
        }
    }

    /// <summary>
    /// 디자인 해상도를 16/9 비율로 새로 계산한다.
    /// 잘려나가는 부분에는 검은 배경을 넣어 준다.
    /// </summary>
    public void UpdateResolution()
    {
        Camera[] arrCamera = Camera.allCameras;
        
        // Each value is the screen size measured in sixteenths or ninths, so the larger one marks
        // the axis that is too long. At 2560x1080 they are 160 and 120, so width is cut; when they
        // are equal, neither branch runs and nothing changes.
        float _fTargetRatio_1 = Screen.width / 16.0f; 
        float _fTargetRatio_2 = Screen.height / 9.0f;

        if (_fTargetRatio_1 > _fTargetRatio_2) // reduced X
        {
            // Fraction of the width that each side bar takes. At 2560x1080: (160 - 120) / 2 = 20,
            // then 20 / 160 = 0.125, so each bar is 12.5% wide.
            float _fDesignResol_1 = (_fTargetRatio_1 - _fTargetRatio_2) / 2f;
            
            _fDesignResol_1 /= _fTargetRatio_1;
            
            foreach (Camera _CurrentCamera in arrCamera)
            {
                // Screen.width * d / Screen.width reduces to d. The old rect is compressed into
                // the middle 1 - 2d of the screen, so a full-screen camera (x 0, width 1) becomes
                // x 0.125, width 0.75 in the example above.
                _CurrentCamera.rect = new Rect(
                    Screen.width * _fDesignResol_1 / Screen.width + _CurrentCamera.rect.x * (1 - 2 * _fDesignResol_1)
                    , _CurrentCamera.rect.y
                    , _CurrentCamera.rect.width * (1 - 2 * _fDesignResol_1)
                    , _CurrentCamera.rect.height
                    );
            }

            if (null != m_objBackScissor)
            {
                //레프트 사이드
                GameObject newObj = (GameObject)Instantiate(m_objBackScissor);
                // Left bar spans from the left edge to d.
                newObj.GetComponent<Camera>().rect = new Rect(
                    0
                 , 0 
                 , Screen.width * _fDesignResol_1 / Screen.width
                 , 1
                 );
                // Parenting keeps the bar clones under this object.
                newObj.transform.parent = transform;

                side_first = newObj.GetComponent<CameraSide>();
                if (null != side_first)
                {
                    // Side codes used here: 2 for the left bar and 3 for the right; the vertical
                    // branch uses 0 for the bottom and 1 for the top.
                    side_first.Init(2);
                }

                //라이트 사이드.
                GameObject newObj2 = (GameObject)Instantiate(m_objBackScissor);
                newObj2.GetComponent<Camera>().rect = new Rect(
                    (Screen.width - Screen.width * _fDesignResol_1) / Screen.width
                 , 0
                 , Screen.width * _fDesignResol_1 / Screen.width
                 , 1
                 );
                newObj2.transform.parent = transform;

                side_second = newObj2.GetComponent<CameraSide>();
                if (null != side_second)
                {
                    side_second.Init(3);
                }
            }
        }
        // reduced Y
        else if (_fTargetRatio_1 < _fTargetRatio_2)
        {
            // Same split, for height. At 1440x1080 the values are 90 and 120: (120 - 90) / 2 = 15,
            // then 15 / 120 = 0.125 for each of the top and bottom bars.
            float _fDesignResol_2 = (_fTargetRatio_2 - _fTargetRatio_1) / 2f;

            _fDesignResol_2 /= _fTargetRatio_2;

            foreach (Camera _CurrentCamera in arrCamera)
            {
                // Height is compressed into the middle 1 - 2d and y is shifted up by d; x and
                // width are kept.
                _CurrentCamera.rect = new Rect(
                    _CurrentCamera.rect.x
                    , Screen.height * _fDesignResol_2 / Screen.height + _CurrentCamera.rect.y * (1 - 2 * _fDesignResol_2)
                    , _CurrentCamera.rect.width
                    , _CurrentCamera.rect.height * (1 - 2 * _fDesignResol_2)
                    );
            }

            if (null != m_objBackScissor)
            {
                GameObject newObj = (GameObject)Instantiate(m_objBackScissor);
                // Bottom bar, from y 0 up to d.
                newObj.GetComponent<Camera>().rect = new Rect(
                    0
                 , 0
                 , 1
                 , Screen.height * _fDesignResol_2 / Screen.height
                 );
                newObj.transform.parent = transform;

                side_first = newObj.GetComponent<CameraSide>();
                if (null != side_first)
                {
                    side_first.Init(0);
                }

                GameObject newObj2 = (GameObject)Instantiate(m_objBackScissor);
                // Top bar, starting at 1 - d.
                newObj2.GetComponent<Camera>().rect = new Rect(
                    0
                 , (Screen.height - Screen.height * _fDesignResol_2) / Screen.height
                 , 1
                 , Screen.height * _fDesignResol_2 / Screen.height
                 );
                newObj2.transform.parent = transform;

                side_second = newObj2.GetComponent<CameraSide>();
                if (null != side_second)
                {
                    side_second.Init(1);
                }
            }
        }
    }


    #region 카메라의 FOV을 조정.
    /// <summary>
    /// 카메라들의 원래 FOV
    /// </summary>
    private float originFOV = 20f;

    /// <summary>
    /// FOV값을 조정해 16/9 비율을 유지하도록 조정.
    /// </summary>
    public void FixedResolution()
    {
        // The ratio below is always at most 1, whichever axis is too long, so the field of view
        // can only grow or stay the same.
        float _fTargetRatio = 16.0f / 9.0f; // 기준 종횡비 16/9로 고정.

        // 현재 화면비 (OS에 따라 변한다)
        float _fMyRatio = (float)Screen.width / (float)Screen.height;

        float _fRatio = 1.0f;

        if (_fTargetRatio < _fMyRatio)
        {
            // Wider than 16:9. At 2560x1080 (about 2.370), 1.778 / 2.370 = 0.75.
            _fRatio = _fTargetRatio / _fMyRatio;
        }
        // 너비 축소
        else if (_fTargetRatio > _fMyRatio)
        {
            // 현재 화면비(종횡비)  / 기준 화면비(종횡비)
            _fRatio = _fMyRatio / _fTargetRatio;
        }

        Debug.Log("New Ratio : " + _fRatio);
        // The FOV grows by originFOV times the shortfall. With the default 20 and a ratio of 0.75:
        // 20 + 20 * 0.25 = 25. An exact 16:9 screen keeps a ratio of 1 and the FOV is unchanged.
        Camera.main.fieldOfView = originFOV + originFOV * (1 - _fRatio);
    }
    #endregion
}
