/*
 * Buffers server-sent rigid-body snapshots for one networked object and turns them into a rendered
 * 2D position and rotation. OnMove appends each message as a BodyState to a list kept in ascending
 * FrameSequence order. FixedUpdate then picks one of two paths. With SyncBody it interpolates that
 * buffer at a server frame derived from the local physics frame count. With SyncPrediction it
 * steps the state forward and catches up to the newest snapshot. Both paths store the result as
 * the current body state, and Update smooths the transform toward it. StartSync and the server's
 * own sync flag must both be on for either path to run, and switching either back on drops all
 * buffered state.
 */
using System.IO;
using Assets.LidgrenGlue.Utils;
using GameServer.Network.Protocol;
using GameServer.ServerGameEngine.Network.Client.Utils;
using UnityEngine;

namespace GameServer.ServerGameEngine.Network.Client
{
    public class LidgrenTransformSnapShot : LidgrenNetworkBehaviour
    {
        /// <summary>
        /// FixedUpdate acts only on SyncBody and SyncPrediction, so with SyncManually the current
        /// body state changes only through the CurrentBodyState setter or is cleared when sync is
        /// switched back on.
        /// </summary>
        public enum SyncMethod
        {
            SyncBody,
            SyncManually,
            SyncPrediction,
        }

        public SyncMethod Method;


        /// <summary>
        /// Optional prefab. Start instantiates a separate copy, SnapShot moves it to each
        /// interpolated position, and OnDestroy removes it.
        /// </summary>
        public UnityEngine.GameObject RealPositionIndicator;
        public RenderQuality Quality;
        /// <summary>
        /// Static, so it applies to every instance. When true, all objects share
        /// SServerFrameOffsetUtil, and a restart also restarts the shared SServerTimeCalibration.
        /// When false, each object uses its own _localFrameOffset.
        /// </summary>
        public static bool SyncAtSameSync = false;
        internal static readonly ServerTimeCalibration SServerTimeCalibration = new ServerTimeCalibration(0.5f);
        internal static readonly ServerFrameOffsetUtil SServerFrameOffsetUtil = new ServerFrameOffsetUtil();
        public static float SStartFrameRenderDelay = 0.1f;

        /// <summary>
        /// Seconds added to Time.time when the first snapshot after enabling arrives; the result is
        /// stored in _startFrameReceive.
        /// </summary>
        public float StartDelay = 0.1f;


        /// <summary>
        /// When true, the normal-quality path of SmoothTranslate leaves RotateTransform's rotation
        /// to other code. The Low-quality path still snaps rotation.
        /// </summary>
        public bool ClientControlRotation = false;
        // transform of rotate
        public UnityEngine.Transform RotateTransform;

        private bool _startSync = true;

        public bool StartSync
        {
            get { return _startSync; }
            set
            {
                // Only the false-to-true edge clears the current state and buffer, so snapshots
                // from before the pause are never interpolated after it.
                if (!_startSync && value)
                {
                    _currentBodyState = null;
                    _stateList.Clear();
                }

                _startSync = value;
            }
        }

        // weight of recent logical frame to cal server frame offset 
        public static float SCoeffecience
        {
            get { return SServerTimeCalibration.RecentWeight; }
            set { SServerTimeCalibration.RecentWeight = value; }
        }

        // time skip of start render
        private float _startFrameReceive = 0;

        /// <summary>
        /// Cleared when the server sends FrameSequence 0 and set again by the next nonzero frame,
        /// via SetServerStartSync.
        /// </summary>
        private bool _serverStartSync = true;

        /// <summary>
        /// Per-object mapping from the local physics frame count to a server frame, used when
        /// SyncAtSameSync is false. Start sets its weight from NewFrameWeight.
        /// </summary>
        private ServerFrameOffsetUtil _localFrameOffset = new ServerFrameOffsetUtil();

        /// <summary>
        /// Handler bound by the Message attribute for command 5. Any pending restart is applied
        /// before the message is used. FrameSequence 0 means the server is not syncing, so both
        /// update paths are paused and nothing is buffered.
        /// </summary>
        [Message(5, typeof(NetRigidBodyStateApproximation))]
        private void OnMove(NetMessage msg)
        {
            var moveMsg = msg.GetMessage<NetRigidBodyStateApproximation>();
            if (_restartSyncState)
            {
                RestartSyncState();
            }

            if (moveMsg.FrameSequence == 0)
            {
                SetServerStartSync(false);
                return;
            }
            SetServerStartSync(true);

            if (moveMsg != null)
            {
                // Only strictly newer frames are appended. This keeps the list sorted for
                // GetFrameData's linear search and keeps the newest snapshot at the end; duplicate
                // and out-of-order frames are logged and dropped.
                if (_stateList.Count > 0)
                {
                    var state = _stateList[_stateList.Count - 1];
                    if (state.FrameSequence < moveMsg.FrameSequence)
                    {
                        state = BodyState.ConvertFromProto(moveMsg);
                        _stateList.Add(state);
                    }
                    else
                    {
                        Logger.LogWarningFormat("discard frame, smaller server time, new frame[{1}], top in buffer[{2}]={0}", state.ServerTime, moveMsg.FrameSequence, state.FrameSequence);
                    }
                }
                else
                {
                    // _isFirst is re-armed only by OnEnable, so the start delay is recorded once
                    // per enable, not every time the buffer empties.
                    if (_isFirst)
                    {
                        _isFirst = false;
                        _startFrameReceive = Time.time + StartDelay;
                    }

                    var state = BodyState.ConvertFromProto(moveMsg);
                    _stateList.Add(state);
                    // Pairs the snapshot frame with the physics frame InterpolateLagFrame steps
                    // ahead. For example, frame 500 received at physics frame 200 with a lag of 3
                    // is paired with 203.
                    _localFrameOffset.ResetDiff(state.FrameSequence, PhysicsFrameCount.FrameCount + InterpolateLagFrame);
                }
            }
        }

        /// <summary>
        /// Used in Prediction. A catch-up larger than this is cut to MaxFrame / 2 steps, so 10
        /// gives 5.
        /// </summary>
        public int MaxFrame = 10;
        public float MaxDelay = 0.1f;
        /// <summary>
        /// Physics frames added to the local frame count whenever a new snapshot is paired with it
        /// in OnMove and SnapShot. ResetCurrentState pairs without it.
        /// </summary>
        public uint InterpolateLagFrame = 3;
        public float NewFrameWeight = 0.3f;
        /// <summary>
        /// Second argument to BodyState.Step for the regular per-step prediction; the catch-up loop
        /// passes 100 instead.
        /// </summary>
        public float PredictMaxTime = 0.05f;

        /// <summary>
        /// Smoothing times in seconds, passed to Vector3.SmoothDamp and Mathf.SmoothDampAngle in
        /// SmoothTranslate.
        /// </summary>
        public float InterpolateTime = 0.0666f;
        public float AngularInterpolateTime = 0.0666f;

        private BodyState _currentBodyState;
        /// <summary>
        /// Snapshot buffer in ascending FrameSequence order; the newest snapshot is the last
        /// element.
        /// </summary>
        private readonly System.Collections.Generic.List<BodyState> _stateList = new System.Collections.Generic.List<BodyState>();
        public BodyState PredictionBodyStateDelta = new BodyState();

        public bool DebugInfo;
        /// <summary>
        /// Running minimum, maximum and sum of frame lag for the debug log in SnapShot. They are
        /// only touched when DebugInfo is set on the local player.
        /// </summary>
        private double _diffMin = 100000;
        /// <summary>
        /// Upper bound passed to LerpClamp when NeedExtraploate is set; otherwise the bound is 1.
        /// </summary>
        public float MaxExtrapolateAmount = 1;

        private uint _offsetFrameToServer = 0;
        private float _offsetStartFrameRenderToServer = 0;

        private bool _isFirst = true;

#region DeadReckoning
        LidgrenGameObject _lidgrenGameObject;

        /// <summary>
        /// Like the StartSync setter, only the false-to-true edge clears the buffer and current
        /// state, so repeated true calls keep the buffer.
        /// </summary>
        private void SetServerStartSync(bool sync)
        {
            if (!_serverStartSync && sync)
            {
                _currentBodyState = null;
                _stateList.Clear();
            }
            _serverStartSync = sync;
        }

#endregion

        /// <summary>
        /// Last position and rotation (in degrees) written to the transform, compared against the
        /// next state in IsNeedUpdateTransform.
        /// </summary>
        float _lastUpdateRotation;
        Vector2 _lastUpdatePosition;

        #region Physic

        FSBodyComponent _fsBody;


        public BodyState CurrentBodyState
        {
            get { return _currentBodyState; }
            set { _currentBodyState = value; }
        }


        #endregion

        /// <summary>
        /// Only sets a flag. The reset itself is deferred until OnMove handles the next received
        /// snapshot.
        /// </summary>
        void SetNeedRestartSyncState()
        {
            _restartSyncState = true;
        }

        /// <summary>
        /// Drops the buffer. With SyncAtSameSync it also restarts the shared time calibration,
        /// which affects every instance.
        /// </summary>
        void RestartSyncState()
        {
            //Clear existing list
            _offsetFrameToServer = 0;
            _stateList.Clear();

            if (SyncAtSameSync)
            {
                SServerTimeCalibration.Restart();
            }
            _restartSyncState = false;
        }

        protected override uint MyHandlerId()
        {
            return (uint)NetObjHandlerId.Transform;
        }

        bool _restartSyncState;

        Vector2 _lastPosition = new Vector2();

        /// <summary>
        /// Finds the first buffered state newer than frameSequence and blends the pair around it.
        /// With frames 10, 12, 14, a request of 13 blends 12 and 14 at 0.5. A request of 15 runs
        /// past the end, so the last two are used at (15-12)/(14-12)=1.5. A request of 9 leaves
        /// startId equal to endId, so nothing is blended.
        /// </summary>
        BodyState GetFrameData(double frameSequence, float serverTime)
        {
            int idx = 0;

            for (; idx < _stateList.Count; idx++)
            {
                if (frameSequence < _stateList[idx].FrameSequence)
                {
                    break;
                }
            }

            var startId = 0;
            var endId = 0;
            if (idx == _stateList.Count)
            {
                if (idx >= 2)
                {
                    startId = idx - 2;
                    endId = idx - 1;
                }
            }
            else if (idx > 0)
            {
                startId = idx - 1;
                endId = idx;
            }

            BodyState newState = null;
            if (startId < endId)
            {
                var startState = _stateList[startId];
                var endState = _stateList[endId];
                var amount = (float)(frameSequence - startState.FrameSequence) /
                             (float)(endState.FrameSequence - startState.FrameSequence);
                if (DebugInfo && MyNetworkIdentity.IsLocalPlayer && amount > 1)
                {
                    Logger.LogFormat("expolate needed, amout={0}, state count={1}, current frame={2}, startpos={3}:{4} endpos={5}:{6}", amount, _stateList.Count, frameSequence, startState.Position.x, startState.Position.y, endState.Position.x, endState.Position.y);
                }
                newState = InterpolateState(startState, endState, amount);

                if (DebugInfo && MyNetworkIdentity.IsLocalPlayer)
                {
                    var dst = _lastPosition - newState.Position;
                    Logger.LogFormat("current position:server frame={0}, position=x:{1},y:{2}, interFrame={3}-{4}, amount={5}, statecount={6}", frameSequence, newState.Position.x, newState.Position.y, startState.FrameSequence, endState.FrameSequence, amount, _stateList.Count);

                    if (dst.sqrMagnitude < 0.001)
                    {
                        Logger.LogWarningFormat("state is the same! NeedExtrap={0}, maxExtrapolation={1}", NeedExtraploate, MaxExtrapolateAmount);
                    }

                    _lastPosition = newState.Position;
                }

                // Drops states older than the start of the pair. In the 13 example, frame 10 is
                // removed, which keeps the buffer short while leaving the bracket for the next
                // call.
                if (startId > 0)
                {
                    _stateList.RemoveRange(0, startId);
                }
            }

            // A single buffered state has no pair, so it is returned as is. With two or more
            // states and a request older than all of them, the result is null.
            if (newState == null && _stateList.Count == 1)
            {
                Logger.LogFormat("state is null, state count={0}, oldest={1}, newest={2}", _stateList.Count, _stateList[0].FrameSequence, _stateList[_stateList.Count - 1].FrameSequence);
                newState = _stateList[_stateList.Count - 1];
            }

            return newState;
        }

        public bool NeedExtraploate;

        /// <summary>
        /// NeedExtraploate only changes the upper bound given to LerpClamp, from 1 to
        /// MaxExtrapolateAmount; the lower bound is 0 either way.
        /// </summary>
        BodyState InterpolateState(BodyState stateStart, BodyState stateEnd, float amount)
        {
            if (NeedExtraploate)
            {
                return BodyState.LerpClamp(stateStart, stateEnd, amount, 0, MaxExtrapolateAmount);
            }
            else
            {
                return BodyState.LerpClamp(stateStart, stateEnd, amount, 0, 1);
            }
        }
        
        uint _lastServerFrame = 0;

        /// <summary>
        /// Runs the SyncBody path once. A newly arrived newest snapshot is recorded in the frame
        /// offset, the current physics frame is converted into a server frame, and the interpolated
        /// state becomes _currentBodyState. An empty buffer returns early and leaves the previous
        /// state in place.
        /// </summary>
        void SnapShot()
        {
            var currentTime = 0.0f;

            BodyState latestState = null;

            if (_stateList.Count > 0)
            {
                latestState = _stateList[_stateList.Count - 1];
                // Only a frame newer than the last one seen adds a sample, so running this every
                // fixed step never feeds the same snapshot twice.
                if (_lastServerFrame < latestState.FrameSequence)
                {
                    _lastServerFrame = latestState.FrameSequence;

                    if (SyncAtSameSync)
                    {
                        SServerFrameOffsetUtil.AddNewDiff(latestState.FrameSequence, PhysicsFrameCount.FrameCount + InterpolateLagFrame);

                    }
                    else
                    {
                        _localFrameOffset.AddNewDiff(latestState.FrameSequence, PhysicsFrameCount.FrameCount + InterpolateLagFrame);
                    }

                    // Low quality jumps to the newest snapshot and empties the buffer. Later calls
                    // then return at the empty-buffer check until a new snapshot arrives.
                    if (Quality == RenderQuality.Low)
                    {
                        //直接设置到最新帧
                        _currentBodyState = latestState;
                        _stateList.Clear();
                        return;
                    }
                }
            }
            else
            {
                return;
            }
            
            
            double needFrame = 0;

            if (SyncAtSameSync)
            {
                needFrame = SServerFrameOffsetUtil.GetServerFrame(PhysicsFrameCount.FrameCount);
            }
            else
            {
                needFrame = _localFrameOffset.GetServerFrame(PhysicsFrameCount.FrameCount);
            }

            // Lag here is the newest buffered frame minus the requested frame. It is averaged and
            // logged every 11 samples, then the statistics are reset.
            if (DebugInfo && latestState != null)
            {
                double diff = latestState.FrameSequence - needFrame;
                if (MyNetworkIdentity.IsLocalPlayer)
                {
                    _diffSum += diff;
                    _diffCount++;
                    if (diff > _diffMax)
                    {
                        _diffMax = diff;
                    }
                    if (diff < _diffMin)
                    {
                        _diffMin = diff;
                    }

                    if (_diffCount > 10)
                    {
                        Logger.LogFormat("avg frame lag={0}, max={1}, min={2}", _diffSum / _diffCount, _diffMax, _diffMin);
                        _diffCount = 0;
                        _diffSum = 0;
                        _diffMax = 0;
                        _diffMin = 10000;
                    }
                }
            }

            // The result is null when the request precedes all of two or more buffered states, and
            // Update then stops moving the transform.
            _currentBodyState = GetFrameData(needFrame, currentTime);

            if (_currentBodyState != null && _indicator != null)
            {
                _indicator.transform.position = _currentBodyState.Position;
            }
        }

        UnityEngine.GameObject _indicator;

        double _diffSum = 0;
        int _diffCount = 0;
        double _diffMax = 0;

        /// <summary>
        /// Returns the newest buffered state whose frame is at or below serverFrame, and removes it
        /// along with every older state. For example, frames 4, 6, 9 with serverFrame 7 return 6
        /// and leave only 9. If no state qualifies, the buffer is untouched and the current state
        /// is returned.
        /// </summary>
        BodyState GetNearestFrame(uint serverFrame)
        {
            if (_stateList.Count == 0)
            {
                return _currentBodyState;
            }

            var newState = _currentBodyState;
            int idx = 0;
            for (; idx < _stateList.Count; idx++)
            {
                BodyState state = _stateList[idx];
                if (serverFrame < state.FrameSequence)
                {
                    break;
                }

                newState = state;
            }

            if (idx > 0)
            {
                _stateList.RemoveRange(0, idx);
            }

            return newState;
        }

        /// <summary>
        /// Makes state current and re-anchors the frame offset at the current physics frame,
        /// without the InterpolateLagFrame added elsewhere.
        /// </summary>
        void ResetCurrentState(BodyState state, bool clearOtherState = true)
        {
            _currentBodyState = state;
            if (SyncAtSameSync)
            {
                SServerFrameOffsetUtil.ResetDiff(_currentBodyState.FrameSequence, PhysicsFrameCount.FrameCount);
            }
            else
            {
                _localFrameOffset.ResetDiff(_currentBodyState.FrameSequence, PhysicsFrameCount.FrameCount);
            }
            if (clearOtherState)
            {
                _stateList.Clear();
            }
        }

        /// <summary>
        /// Runs the SyncPrediction path each fixed step. The current state is first stepped forward
        /// locally. When snapshots are buffered, the newest one replaces it and is stepped forward
        /// by the number of frames the local simulation had run ahead.
        /// </summary>
        void Prediction()
        {
            if (Quality == RenderQuality.Low && _stateList.Count > 0)
            {
                //直接进入最新帧状态
                _currentBodyState = _stateList[_stateList.Count - 1];
                _stateList.Clear();
                return;
            }

            //最前帧模拟一次
            if (_currentBodyState != null)
            {
                _currentBodyState.Step(Time.fixedDeltaTime, PredictMaxTime);
            }

            //没有缓存,使用模拟的数据
            if (_stateList.Count == 0)
            {
                return;
            }

            if (_currentBodyState == null)
            {
                //没有前一帧数据，直接设置成最新帧
                ResetCurrentState(_stateList[_stateList.Count - 1]);
                return;
            }

            //计算当前帧需要前推的帧数
            var localFrameNum = _currentBodyState.FrameSequence;
            ResetCurrentState(_stateList[_stateList.Count - 1], true);
            var needCatchupFrames = (int)(localFrameNum - _currentBodyState.FrameSequence);

            // An overly large gap is replaced by half of MaxFrame, not MaxFrame itself. For
            // example, a gap of 25 with MaxFrame 10 runs 5 steps.
            if (needCatchupFrames > MaxFrame)
            {
                needCatchupFrames = MaxFrame / 2;
            }

            while (needCatchupFrames-- > 0)
            {
                // Catch-up steps pass 100 as the second Step argument, where the regular step
                // passes PredictMaxTime.
                _currentBodyState.Step(Time.fixedDeltaTime, 100);
            }
            //快进完成


            //丢弃落后server的数据太多的帧,说明有输入发生之后，模拟出现偏差过大，或者来自服务器的状态过去
            if (_stateList.Count == 0)
            {
                return;
            }
            var front = _stateList[_stateList.Count - 1];
            var diffFrames = front.FrameSequence - localFrameNum;
            if (diffFrames >= MaxFrame)
            {
                ResetCurrentState(front, true);
                if (MyNetworkIdentity.IsLocalPlayer)
                {
                    Logger.LogFormat("client behind too many, reset to newest state, physcount={0}", PhysicsFrameCount.FrameCount);
                }
            }
        }

        private float _nextFixedTime;
        private int _interval;

        /// <summary>
        /// Nothing runs until both StartSync and the server sync flag are on.
        /// </summary>
        void FixedUpdate()
        {
            if (!StartSync || !_serverStartSync)
            {
                return;
            }

            if (Method == SyncMethod.SyncPrediction)
            {
                Prediction();
            }
            else if (Method == SyncMethod.SyncBody)
            {
                var setInterval = _interval;
                if (Quality == RenderQuality.Low)
                {
                    setInterval = 0;
                }

                // _interval is in milliseconds. At zero, or at Low quality, SnapShot runs every
                // fixed step. With a positive interval, all but the newest snapshot are dropped
                // first, so GetFrameData sees a single state and returns it unchanged.
                if (Time.fixedTime > _nextFixedTime || setInterval == 0)
                {
                    if (setInterval > 0)
                    {
                        _stateList.RemoveRange(0, _stateList.Count - 1);
                    }
                    SnapShot();
                    _nextFixedTime = Time.fixedTime + setInterval/1000.0f;
                }
            }
        }

        private float _nextTime;
        /// <summary>
        /// Applies the current state to the transform every rendered frame. When _interval is
        /// positive and quality is not Low, it does so at most once per _interval milliseconds.
        /// </summary>
        void Update()
        {
            if (!StartSync || !_serverStartSync)
            {
                return;
            }

            if (_currentBodyState != null)
            {
                var setInterval = _interval;
                if (Quality == RenderQuality.Low)
                {
                    setInterval = 0;
                }

                if (Time.time > _nextTime || setInterval == 0)
                {
                    SmoothTranslate(_currentBodyState);
                    _nextTime = Time.time + setInterval / 1000.0f;
                }
            }
        }

        /// <summary>
        /// Skips transform writes for tiny changes. An update is needed when the position moves
        /// more than 0.05 in Manhattan distance (|dx|+|dy|) or the rotation passes the threshold.
        /// DeltaAngle wraps, so 359 and 1 degrees differ by 2.
        /// </summary>
        private bool IsNeedUpdateTransform(BodyState currentState)
        {
            var positionDiff = _lastUpdatePosition - currentState.Position;
            if (LidgrenMath.ManhattanDistance(positionDiff) > 0.05f)
            {
                return true;
            }

            var rotationDiff = Mathf.DeltaAngle(_lastUpdateRotation, currentState.RotationRadians * Mathf.Rad2Deg);
            if (System.Math.Abs(rotationDiff) > 1 * Mathf.Deg2Rad)
            {
                return true;
            }

            return false;
        }


        Vector3 _smoothVelocity;
        float _angularVelocity = 0;

        public Vector3 Velocity;

        /// <summary>
        /// _lastUpdatePosition stores the smoothed position rather than the target. As a result,
        /// IsNeedUpdateTransform keeps returning true, and smoothing continues, until the transform
        /// has settled within the threshold.
        /// </summary>
        void SmoothTranslate(BodyState state)
        {
            if (!IsNeedUpdateTransform(state))
            {
                return;
            }

            // Seeds SmoothDamp's velocity with the server velocity on every call instead of
            // carrying over the damped velocity. The angular rate is converted to degrees for
            // SmoothDampAngle.
            _smoothVelocity = state.Velocity;
            Velocity = state.Velocity;
            _angularVelocity = state.AngularVelocity * Mathf.Rad2Deg;
            
            // z is kept from the current transform because the body state is 2D.
            var dstServerPosition = new Vector3(state.Position.x, state.Position.y, transform.position.z);

            // Low quality snaps position and rotation with no smoothing.
            if (Quality == RenderQuality.Low)
            {
                var newRotation = state.RotationRadians * Mathf.Rad2Deg;
                RotateTransform.rotation = Quaternion.AngleAxis(newRotation, Vector3.forward);
                transform.position = dstServerPosition;

                _lastUpdateRotation = newRotation;
                _lastUpdatePosition = dstServerPosition;
                return;
            }

            transform.position = Vector3.SmoothDamp(transform.position, dstServerPosition, ref _smoothVelocity,
                            InterpolateTime);
            if (!ClientControlRotation)
            {
                var dstAngle = state.RotationRadians * Mathf.Rad2Deg;

                var angle = Mathf.SmoothDampAngle(RotateTransform.eulerAngles.z, dstAngle,
                    ref _angularVelocity, AngularInterpolateTime);

                RotateTransform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                _lastUpdateRotation = angle;
            }
            _lastUpdatePosition = transform.position;
        }

        /// <summary>
        /// Reads three floats in order: x, y and rotation in radians. It snaps the transform to
        /// them without touching the buffer, and keeps z.
        /// </summary>
        public override void OnDeserialize(BinaryReader reader, bool init)
        {
            var x = reader.ReadSingle();
            var y = reader.ReadSingle();
            var rotaion = reader.ReadSingle();

            transform.position = new Vector3(x, y, transform.position.z);
            RotateTransform.rotation = Quaternion.AngleAxis(rotaion * Mathf.Rad2Deg, Vector3.forward);
        }

        /// <summary>
        /// Caches sibling components; the physics body is looked up only in prediction mode.
        /// </summary>
        public override void OnNetworkStart()
        {
            _lidgrenGameObject = GetComponent<LidgrenGameObject>();
            if (Method == SyncMethod.SyncPrediction)
            {
                _fsBody = GetComponent<FSBodyComponent>();
            }
        }

        public void ClearState()
        {
            _stateList.Clear();
        }

        /// <summary>
        /// Defaults RotateTransform to this object's transform so rotation writes have a target
        /// when none is assigned.
        /// </summary>
        void Awake()
        {
            if (RotateTransform == null)
            {
                RotateTransform = transform;
            }
        }
        
        void Start()
        {
            if (RealPositionIndicator != null)
            {
                _indicator = GameObject.Instantiate(RealPositionIndicator, transform.position, Quaternion.identity);
            }
            // Applies NewFrameWeight to the per-object offset only; the shared
            // SServerFrameOffsetUtil keeps its own weight.
            _localFrameOffset.Weight = NewFrameWeight;
        }

        /// <summary>
        /// Dropping the buffer on disable keeps snapshots from before the disable from being
        /// blended after re-enabling.
        /// </summary>
        void OnDisable()
        {
            _stateList.Clear();
        }

        void OnEnable()
        {
            // Re-arms first-snapshot handling so the next message records a fresh start delay.
            _isFirst = true;
            _offsetFrameToServer = 0;
        }

        void OnDestroy()
        {
            // The indicator is instantiated without a parent, so it is a separate scene object and
            // must be destroyed explicitly.
            if (_indicator != null)
            {
                GameObject.Destroy(_indicator);
            }
        }
    }
}
