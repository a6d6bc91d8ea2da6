/*
 * Drives the battle camera rig. A coroutine started in Awake picks a target focus position and
 * field of view each frame from the battle phase and the current perspective. LateUpdate eases the
 * field of view toward that target, lerps the rig toward the focus during a refocus, and turns
 * touches into rotation, corkscrew posing, pinch zoom or panning. Handlers subscribed in
 * OnAllChecked switch the perspective and the skill state on turn and skill events. All of these
 * parts share the focus, field-of-view and refocus fields.
 */
using BridaFen.Concurrency;
using BridaFen.Robocon.Domain;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Presentation.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class UserControlCamera : BaseBattleSceneView
{
    //Private Fields

    private const float _fovThreeshold = .5f;

    /// <summary>
    /// Seconds into the current refocus lerp. It is reset by any perspective change, by the end of
    /// a skill, and once it passes corkscrewZoomRefocusTime.
    /// </summary>
    private float _corkscrewZoomRefocusTimer;
    /// <summary>
    /// Enables the refocus lerp in LateUpdate. It is set on focus change, every FollowParticipant
    /// frame and touch-free frames (when snapFocusWhenNotTouching is on), and cleared by one-finger
    /// panning.
    /// </summary>
    private bool _corkscrewZoomRefocusStart;

    //Exposed Fields
    [Tooltip("Euler Rotation values as points on bezier curve, where 0=ZoomBoundsMin and 1=ZoomBoundsMax. The CameraRig will interpolate to these values along it's range of zoom.")]
    public CameraCorkscrewPoint[] corksrewRotationPoints;
    /// <summary>
    /// Null until the coroutine first assigns it; LateUpdate skips the refocus lerp while it is
    /// null.
    /// </summary>
    private Vector3?        _currentTurnFocusPosition;
    private float           _currenTurnFieldOfViewValue;
    /// <summary>
    /// Set by pinch zoom; once set, OperationPhase and FollowParticipant use it in place of their
    /// default field of view.
    /// </summary>
    private float?          _playerAdjustedFieldOfView;
    private Camera          _camera;
    private Transform       _cameraRig;
    private float           _anglePrevious;

    private bool _searchingModel;

    /// <summary>
    /// Null while no field-of-view animation runs; otherwise it holds the gap (target minus camera)
    /// measured when the animation started.
    /// </summary>
    private float? _fovDifference;
    private float _fovZoomTimer;
    
    /// <summary>
    /// Positions of the targets and any combo helper of the running skill; null outside a skill.
    /// </summary>
    private List<Vector3> _involvedParticipantsPositions;
    
    private bool _skillInvokationBegan;

    /// <summary>
    /// Cleared by the CoroutineDecorator handler, which makes LateUpdate call StartCameraCR again.
    /// </summary>
    private bool _cameraCoroutineRunning;

    public bool allowRotate = true;
    public bool allowPinchZoom = true;
    public bool allowPan = true;

    /// <summary>
    /// When true, two-finger rotation poses the rig from the zoom level through
    /// corksrewRotationPoints instead of rotating freely.
    /// </summary>
    public bool corkscrewZoom = true;
    [Tooltip("How long(seconds) to transition when focus changed.")]
    public float corkscrewZoomRefocusTime = .75f;
    public bool snapFocusWhenNotTouching = true;
    [Tooltip("Threshold : How far your fingers must move between frames to register as a Pinch. Used to stop jitter. Normalized for screen resolution(0-1), and scaled 1000x for display clarity. Example: delta of 0.005x screen size = setting of 5")]
    public float PinchTolerance = 5.0f;
    [Tooltip("Throttles how fast to Zoom. FrameTime x Multipler ")]
    public float ZoomMultiplier = 50f;
    [Tooltip("Throttles how fast to Pan. Delta of finger position between frames(normalized for screen resolution 0-1) x Multiplier x frameTime added to position. Example: moved 0.1(10% of screen) x 60(PanMultiplier) x 1/60th(frameTime) = move 0.1 units per frame")]
    public float PanMultiplier = 60f;
    [Tooltip("Bounds for camera position Limit: xmin, xmax , zmin , zmax ")]
    public Vector4 PanBounds = new Vector4(float.MinValue, float.MaxValue, float.MinValue, float.MaxValue);
    [Tooltip("Bounds for camera zoom. X=min, Y=max")]
    public Vector2 ZoomBounds = new Vector2(0f, float.MaxValue);
    [Tooltip("Bounds for camera rotate. X=min, Y=max")]
    public Vector2 RotateBounds = new Vector2(float.MinValue, float.MaxValue);

    //Serialized

    [SerializeField]
    private float   _battleIntroPhaseFieldOfViewDefaultValue = 40f;
    [SerializeField]
    private float   _executionPhaseFieldOfViewDefaultValue = 30f;
    [SerializeField]
    private float   _operationPhaseFieldOfViewDefaultValue = 40f;
    [SerializeField]
    private float   _skillCloseupFieldOfViewValue = 30f;
    [SerializeField]
    private float   _fovUnitsPerSecond = 20f;
    
    [SerializeField]
    private Vector3 _battleFieldNeutralPosition = Vector3.zero;
    [SerializeField]
    private Vector3 _focalPointOffset = new Vector3(0f, 0f, 10f);


    //Private enum
    private enum CameraPerspective
    {
        DefaultViewPoint,
        FollowParticipant,
        MiddlePoint
    }

    //Private Fields
    private Vector2 _finger1PreviousPos = new Vector2(-1, -1);
    /// <summary>
    /// A value of -1 means there is no previous pinch sample, so the next moving frame starts a new
    /// one.
    /// </summary>
    private float   _sqrMagPrevious = -1f;
    private CameraPerspective _currentCameraPerspective;

    /// <summary>
    /// Below this spread of skill participants, the MiddlePoint view stays at the close-up field of
    /// view.
    /// </summary>
    private float MinBoardDistance
    {
        get
        {
            return Model.BoardModel.CellSize * 2.0f;
        }
    }

    /// <summary>
    /// At this spread or more, the MiddlePoint field of view reaches ZoomBounds.y.
    /// </summary>
    private float MaxBoardDistance
    {
        get
        {
            return Model.BoardModel.BoardDiagonalSize;
        }
    }

    private CameraPerspective CurrentCameraPerspective
    {
        get
        {
            return _currentCameraPerspective;
        }
        set
        {
            _currentCameraPerspective = value;
            // Restarting the timer makes each perspective change begin its refocus lerp from the
            // start.
            _corkscrewZoomRefocusTimer = 0;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        _camera = GetComponentInChildren<Camera>();
        _cameraRig = transform;
        
        // Started before a model exists; the coroutine waits frame by frame until Model is set.
        StartCameraCR();
    }
    
    protected override void OnAllChecked(BattleSceneModel model)
    {
        model.FocusChanged += Model_FocusChanged;

        // On skill start, gathers the target positions, adds the combo helper when one is returned
        // for the first target, and switches to the MiddlePoint view.
        model.Battle.SkillService.SkillBegan += delegate(ISkill skill, IEnumerable<IBattleParticipant> targets)
        {
            // Materialized once, so targets is enumerated a single time for both the Select and
            // the FirstOrDefault.
            var involvedParticipants = targets.ToArray();
            _involvedParticipantsPositions =
                involvedParticipants.Select(t => t.GetComponent<IBodyComponent>().Position).ToList();

            var mainTarget = involvedParticipants.FirstOrDefault();

            if (mainTarget != null)
            {
                var boardModel = model.BoardModel;

                var comboAttackHelper = boardModel.Simulation.DamageCalculator.GetComboAttackHelper(boardModel.Simulation, skill.Participant, mainTarget.GetRef());

                if (comboAttackHelper != null)
                {
                    var comboAttackHelperBodyComponent = comboAttackHelper.GetComponent<IBodyComponent>();
                    _involvedParticipantsPositions.Add(comboAttackHelperBodyComponent.Position);
                }
            }

            _skillInvokationBegan = true;

            CurrentCameraPerspective = CameraPerspective.MiddlePoint;
        };

        // Clearing the flag releases the coroutine's wait loop in the MiddlePoint branch, and
        // nulling the list keeps that branch from running again.
        model.Battle.SkillService.SkillEnded += delegate(ISkill skill, IEnumerable<IBattleParticipant> targets)
        {
            _skillInvokationBegan = false;

            _involvedParticipantsPositions = null;

            _corkscrewZoomRefocusTimer = 0f;
        };

        var turnController = model.Battle.TurnController;

        // Calls the supplied callback right after switching back to the default view.
        turnController.PreTurnBegan += (turn, callback) =>
        {
            CurrentCameraPerspective = CameraPerspective.DefaultViewPoint;
            callback();
        };

        turnController.TurnActionExecutionBegan += delegate
        {
            CurrentCameraPerspective = CameraPerspective.FollowParticipant;
        };

        turnController.PostTurnEnded += (turn, callback) =>
        {
            CurrentCameraPerspective = CameraPerspective.DefaultViewPoint;
            callback();
        };
    }

    /// <summary>
    /// The participant is ignored; a focus change only requests a refocus lerp.
    /// </summary>
    private void Model_FocusChanged(IBattleParticipant obj)
    {
        _corkscrewZoomRefocusStart = true;
    }

    private void StartCameraCR()
    {
        // The delegate clears _cameraCoroutineRunning, so LateUpdate can start a fresh coroutine.
        var decoratedCoroutine = new CoroutineDecorator(CameraPositionCR(), delegate(Exception e, IEnumerator c)
        {
            _cameraCoroutineRunning = false;
        });

        StartCoroutine(decoratedCoroutine);
    }

    /// <summary>
    /// Makes one pass per frame, writing the target fields that LateUpdate reads.
    /// </summary>
    private IEnumerator CameraPositionCR()
    {
        _cameraCoroutineRunning = true;

        while (true)
        {
            if (Model == null)
            {
                yield return new WaitForEndOfFrame();
                continue;
            }

            switch (Model.CurrentBattlePhase)
            {
                // The intro phases place the rig and set the field of view directly, with no
                // easing.
                case BattleSceneModel.BattleFlowState.Beginning:
                case BattleSceneModel.BattleFlowState.Battlefield:

                    _currentTurnFocusPosition = _battleFieldNeutralPosition;

                    _currenTurnFieldOfViewValue = _battleIntroPhaseFieldOfViewDefaultValue;

                    if (_currentTurnFocusPosition != null)
                        _cameraRig.position = _currentTurnFocusPosition.Value;
                    
                    _camera.fieldOfView = _currenTurnFieldOfViewValue;
                    
                    break;

                case BattleSceneModel.BattleFlowState.OperationPhase:

                    // Example: a body at (2,0,3) with the default offset (0,0,10) gives a focus of
                    // (2,0,13). The player's pinch zoom wins over the phase default.
                    _currentTurnFocusPosition = Model.FocusBodyComponent != null ? Model.FocusBodyComponent.Position + _focalPointOffset : _battleFieldNeutralPosition;

                    _currenTurnFieldOfViewValue = _playerAdjustedFieldOfView ?? _operationPhaseFieldOfViewDefaultValue;

                    // While a skill runs, the camera looks at the body itself, without the offset,
                    // at the close-up field of view.
                    if (_skillInvokationBegan)
                    {
                        _currentTurnFocusPosition = Model.FocusBodyComponent.Position;
                        _currenTurnFieldOfViewValue = _skillCloseupFieldOfViewValue;
                    }

                    break;

                case BattleSceneModel.BattleFlowState.ExecutionPhase:

                    if (CurrentCameraPerspective == CameraPerspective.FollowParticipant)
                    {
                        _currentTurnFocusPosition = Model.FocusBodyComponent != null ? Model.FocusBodyComponent.Position : _battleFieldNeutralPosition;

                        _currenTurnFieldOfViewValue = _playerAdjustedFieldOfView ?? _executionPhaseFieldOfViewDefaultValue;

                        // Set every frame so that the rig keeps following the participant as it
                        // moves.
                        _corkscrewZoomRefocusStart = true;
                    }
                    else if (CurrentCameraPerspective == CameraPerspective.MiddlePoint && _involvedParticipantsPositions != null)
                    {
                        // The previous focus joins the set only once per skill, because the loop
                        // below holds the coroutine until SkillEnded nulls the list.
                        if(_currentTurnFocusPosition != null) 
                            _involvedParticipantsPositions.Add(_currentTurnFocusPosition.Value);

                        // Center between the two points returned by MinAndMaxPoint, not the
                        // average of all positions.
                        _currentTurnFocusPosition = MidPoint(_involvedParticipantsPositions);

                        var maxDistance = MaxDistance(_involvedParticipantsPositions);

                        // Example: CellSize 1 and a diagonal of 10 give bounds 2 and 10; a spread
                        // of 6 gives (6-2)/8=0.5, halfway from the close-up value to ZoomBounds.y.
                        // Mathf.Lerp clamps beyond the diagonal.
                        _currenTurnFieldOfViewValue = Mathf.Lerp(_skillCloseupFieldOfViewValue, ZoomBounds.y,
                            Mathf.Max(0f, maxDistance - MinBoardDistance) / (MaxBoardDistance - MinBoardDistance));
                    
                        // Holds this target fixed until the skill ends, while LateUpdate keeps
                        // easing toward it.
                        while (_skillInvokationBegan)
                        {
                            yield return null;
                        }
                    }

                    break;
            }

            yield return null;
        }
    }

    private IEnumerator SearchForModelCR()
    {
        // Runs once per started coroutine; LateUpdate starts it only while _searchingModel is
        // false.
        SearchForModel();

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Runs after Update each frame, in this order: model check, coroutine restart, field-of-view
    /// easing, refocus lerp, and then touch handling, which is skipped in the intro and end phases.
    /// </summary>
    void LateUpdate()
    {
        if (Model == null)
        {
            if (!_searchingModel)
            {
                _searchingModel = true;

                StartCoroutine(SearchForModelCR());
            }
            return;
        }

        if(!_cameraCoroutineRunning)
            StartCameraCR();

        // No animation is running, so one starts only when the gap reaches 0.5.
        if (_fovDifference == null)
        {
            var difference = _currenTurnFieldOfViewValue - _camera.fieldOfView;

            if (Math.Abs(difference) >= _fovThreeshold)
            {
                _fovDifference = difference;
            }
        }
        else
        {
            _fovZoomTimer += Time.deltaTime;

            // Example: target 30 with the camera at 40 gives a gap of -10; at 20 units per second
            // that takes 0.5 s.
            var timeNeeded = Mathf.Abs(_fovDifference.Value) / _fovUnitsPerSecond;

            // The start value is rebuilt from the current target each frame, so a target change
            // shifts the whole curve by the same amount.
            _camera.fieldOfView = Mathf.Lerp(_currenTurnFieldOfViewValue - _fovDifference.Value, _currenTurnFieldOfViewValue, _fovZoomTimer / timeNeeded);
        }

        // Returning to null lets the next frame measure a new gap against a possibly changed
        // target.
        if (Mathf.Abs(_currenTurnFieldOfViewValue - _camera.fieldOfView) < _fovThreeshold || _fovDifference == 0)
        {
            _fovDifference = null;

            _fovZoomTimer = 0;
        }

        if (corkscrewZoom && _corkscrewZoomRefocusStart)
        {
            _corkscrewZoomRefocusTimer += Time.deltaTime;

            // When the ratio passes 1 the timer wraps to 0, so the lerp repeats while the flag
            // stays set. Each frame moves a growing fraction of the remaining distance.
            if ((_corkscrewZoomRefocusTimer / corkscrewZoomRefocusTime) > 1)
                _corkscrewZoomRefocusTimer = 0f;
            else if (_currentTurnFocusPosition != null && Model != null && Model.Focus != null)
                _cameraRig.position = Vector3.Lerp(_cameraRig.position, _currentTurnFocusPosition.Value,
                    _corkscrewZoomRefocusTimer / corkscrewZoomRefocusTime);
        }

        if (Model.CurrentBattlePhase == BattleSceneModel.BattleFlowState.Beginning ||
            Model.CurrentBattlePhase == BattleSceneModel.BattleFlowState.Battlefield ||
            Model.CurrentBattlePhase == BattleSceneModel.BattleFlowState.EndOfBattle)
        {
            return;
        }

        // Stays -1 unless both fingers moved, and that -1 is stored as the previous value, so a
        // pinch restarts cleanly.
        var sqrMag = -1f;
        switch (Input.touches.Length)
        {
            case 2:
                var touch1 = Input.touches[0];
                var touch2 = Input.touches[1];

                if (touch1.phase == TouchPhase.Moved &&
                    touch2.phase == TouchPhase.Moved)
                {
                    // Normalized by screen size, so the value and PinchTolerance do not depend on
                    // resolution.
                    sqrMag = Vector2.SqrMagnitude(PixelPosToRelativePos(touch1.position) - PixelPosToRelativePos(touch2.position));

                    // On the first pinch frame the previous value equals the current one, so no
                    // zoom happens.
                    _sqrMagPrevious = _sqrMagPrevious != -1f ? _sqrMagPrevious : sqrMag;

                    if (allowRotate && !corkscrewZoom)
                    {
                        var diff = touch1.position - touch2.position;
                        diff.Normalize();
                        var angle = Mathf.Atan2(diff.y, diff.x);
                        // A value of 0 works as the "no previous angle" marker and is reset when
                        // no fingers touch.
                        _anglePrevious = _anglePrevious != 0 ? _anglePrevious : angle;

                        var deltaAngle = Mathf.DeltaAngle(angle, _anglePrevious);
                        deltaAngle = deltaAngle * 180 / Mathf.PI;
                        Vector3 rotation = _cameraRig.eulerAngles + new Vector3(0f, -deltaAngle, 0f);
                        rotation = new Vector3(rotation.x, rotation.y % 360f != 0f ? rotation.y % 360f : rotation.y, rotation.z);
                        if (rotation.y > 360 + RotateBounds.x || rotation.y < RotateBounds.y)
                        {
                            _cameraRig.eulerAngles = rotation;
                        }

                        _anglePrevious = angle;
                    }
                    else if (allowRotate && corkscrewZoom)
                    {
                        float fov;
                        if (_camera.orthographic)
                        {
                            fov = _camera.orthographicSize;
                        }
                        else
                        {
                            fov = _camera.fieldOfView;
                        }
                        // Maps zoom to a curve parameter: 1 at ZoomBounds.x, 0 at ZoomBounds.y.
                        // With bounds (20,60) and a field of view of 30, remap gives 0.25 and
                        // fovPercent 0.75.
                        var fovPercent = (1 - remap(fov, ZoomBounds.x, ZoomBounds.y, 0, 1));
                        int n = corksrewRotationPoints.Length - 1;
                        Vector3 mainRotation = new Vector3(0, 0, 0);
                        Vector3 localTransform = new Vector3(0, 0, 0);

                        float binomialCoefficent = 0;
                        for (int i = 0; i < corksrewRotationPoints.Length; i++)
                        {
                            // Bernstein weight C(n,i)(1-t)^(n-i)t^i; with three points and t=0.5
                            // the weights are 0.25, 0.5 and 0.25, which sum to 1.
                            binomialCoefficent = (float)factorial(n) / (float)(factorial(i) * factorial(n - i));
                            binomialCoefficent *= Convert.ToSingle(Math.Pow(1 - fovPercent, n - i) * Math.Pow(fovPercent, i));


                            mainRotation += new Vector3(0, corksrewRotationPoints[i].yaw, 0) * binomialCoefficent;

                            // Pitch in degrees becomes radians; the cosine part becomes the
                            // backward local z and the sine part the height, so a pitch of 0 sits
                            // straight behind the target and a pitch of 90 sits straight above it.
                            double yOffset = (Math.Cos(corksrewRotationPoints[i].pitch * Math.PI / 180) * corksrewRotationPoints[i].distanceToTarget);
                            double zOffset = (Math.Sin(corksrewRotationPoints[i].pitch * Math.PI / 180) * corksrewRotationPoints[i].distanceToTarget);

                            // The x component carries the blended pitch angle itself, not a
                            // position.
                            localTransform += new Vector3(corksrewRotationPoints[i].pitch, (float)zOffset, (float)-yOffset) * binomialCoefficent;
                        }

                        // The rig takes only the blended yaw; the child camera takes the pitch and
                        // the height and back offsets.
                        _cameraRig.eulerAngles = mainRotation;
                        _camera.transform.localEulerAngles = new Vector3(localTransform.x, 0f, 0f);
                        _camera.transform.localPosition = new Vector3(0f, localTransform.y, localTransform.z);

                    }

                    // Example: a tolerance of 5 means the squared finger spread must change by
                    // 0.005. Spreading the fingers zooms in by lowering the field of view or
                    // orthographic size.
                    if (allowPinchZoom && Mathf.Abs(sqrMag - _sqrMagPrevious) >= PinchTolerance / 1000)
                    {
                        if (sqrMag >= _sqrMagPrevious)
                        {
                            if (_camera.orthographic)
                            {
                                var newOrtho = _camera.orthographicSize - Time.deltaTime * ZoomMultiplier;
                                // A non-positive size is replaced by 1.
                                newOrtho = newOrtho > 0 ? newOrtho : 1;
                                // Values outside the open bounds are rejected rather than clamped,
                                // so zoom stops short of the limits.
                                if (newOrtho > ZoomBounds.x && newOrtho < ZoomBounds.y)
                                {
                                    _camera.orthographicSize = newOrtho;
                                }
                            }
                            else
                            {
                                var newFov = _camera.fieldOfView - Time.deltaTime * ZoomMultiplier;

                                if (newFov > ZoomBounds.x && newFov < ZoomBounds.y)
                                {
                                    _camera.fieldOfView = newFov;
                                }
                            }
                        }
                        else
                        {
                            if (_camera.orthographic)
                            {
                                var newOrtho = _camera.orthographicSize + Time.deltaTime * ZoomMultiplier;
                                newOrtho = newOrtho > 0 ? newOrtho : 1;
                                if (newOrtho > ZoomBounds.x && newOrtho < ZoomBounds.y)
                                {
                                    _camera.orthographicSize = newOrtho;
                                }
                            }
                            else
                            {
                                var newFov = _camera.fieldOfView + Time.deltaTime * ZoomMultiplier;
                                if (newFov > ZoomBounds.x && newFov < ZoomBounds.y)
                                {
                                    _camera.fieldOfView = newFov;
                                }
                            }
                        }

                        // Remembered so that the coroutine targets the player's zoom instead of
                        // easing back to the phase default.
                        _playerAdjustedFieldOfView = _camera.fieldOfView;
                    }
                }
                _finger1PreviousPos = touch1.position;
                _sqrMagPrevious = sqrMag;
                break;
            case 1:
                
                if (allowPan)
                {
                    // Panning cancels any refocus so the rig is not pulled back while dragging.
                    _corkscrewZoomRefocusStart = false;

                    var touch = Input.touches[0];
                    if (touch.phase == TouchPhase.Moved)
                    {
                        //drags the position of the camera based on the rate of movement multiplied against the pan multiplier.
                        var worldTouchPrev =
                            _camera.ViewportToWorldPoint(new Vector3(_finger1PreviousPos.x / Screen.width,
                                _finger1PreviousPos.y / Screen.height, 20.0f));
                        // Both points are unprojected at depth 20; previous minus current makes
                        // the scene follow the finger.
                        var worldTouch =
                            _camera.ViewportToWorldPoint(new Vector3(touch.position.x / Screen.width,
                                touch.position.y / Screen.height, 20.0f));
                        var deltaWorldTouch = worldTouchPrev - worldTouch;
                        // Only x and z change. Example: a drag of 0.1, a PanMultiplier of 60 and a
                        // frame time of 1/60 move the rig 0.1 units.
                        var newPos = _cameraRig.localPosition + new Vector3(deltaWorldTouch.x * (PanMultiplier * Time.deltaTime), 0f,
                                 deltaWorldTouch.z * (PanMultiplier * Time.deltaTime));

                        // Clamped per axis: x to PanBounds.x..y, z to PanBounds.z..w.
                        if (newPos.x < PanBounds.x)
                        {
                            newPos.x = PanBounds.x;
                        }
                        else if (newPos.x > PanBounds.y)
                        {
                            newPos.x = PanBounds.y;
                        }
                        if (newPos.z < PanBounds.z)
                        {
                            newPos.z = PanBounds.z;
                        }
                        else if (newPos.z > PanBounds.w)
                        {
                            newPos.z = PanBounds.w;
                        }
                        _cameraRig.localPosition = newPos;
                    }

                    _finger1PreviousPos = touch.position;
                }

                break;
            // No touches, or three or more, clear the gesture markers so the next gesture starts
            // fresh.
            default:
                if(snapFocusWhenNotTouching)
                    _corkscrewZoomRefocusStart = true;
                _finger1PreviousPos = new Vector2(-1, -1);
                _sqrMagPrevious = -1f;
                _anglePrevious = 0f;
                break;
        }
    }

    /// <summary>
    /// Halfway between the min and max points that MinAndMaxPoint returns.
    /// </summary>
    private Vector3 MidPoint(IEnumerable<Vector3> positions)
    {
        Vector3 min;
        Vector3 max;
        MinAndMaxPoint(positions, out min, out max);

        return min + 0.5f * (max - min);
    }

    /// <summary>
    /// The distance between the min and max points that MinAndMaxPoint returns.
    /// </summary>
    private float MaxDistance(IEnumerable<Vector3> positions)
    {
        Vector3 min;
        Vector3 max;
        MinAndMaxPoint(positions, out min, out max);

        return Vector3.Distance(max, min);
    }

    private Vector2 PixelPosToRelativePos(Vector2 screenPos)
    {
        // Pixel coordinates become 0–1 fractions of the screen.
        return new Vector2(screenPos.x / Screen.width, screenPos.y / Screen.height);
    }

    /// <summary>
    /// Recursive factorial in int, used for the binomial coefficients of the corkscrew curve.
    /// </summary>
    public static int factorial(int n)
    {
        return (n == 0) ? 1 : n * factorial(n - 1);
    }

    float remap(float value, float low1, float high1, float low2, float high2)
    {
        // Linear remap; for example remap(30, 20, 60, 0, 1) = 0.25.
        return low2 + (value - low1) * (high2 - low2) / (high1 - low1);
    }
}
