/*
 * Moves a 2D object toward the position and z rotation that server move messages report.
 * OnHandlerMessage takes command 6 as a NetMoveMsg, and SyncPosition stores its position,
 * velocity, angles and server time and raises _useSyncData. With prediction on, FixedUpdate builds
 * a local target, either extrapolated from the latest server state through the identity's time
 * calibration or advanced by velocity each physics step, and Update smooth-damps the transform
 * toward it. With NoPrediction set, Update damps straight toward the server target, only on the
 * frame after a sync. OnDeserialize places the object at once from a length-prefixed protobuf
 * ProtoTransform.
 */
using System.IO;
using Assets.Code.Utils;
using GameServer.Network.Protocol;
using GameServer.ServerGameEngine.Network.Client.Utils;
using ProtoBuf.Meta;
using UnityEngine;

namespace GameServer.ServerGameEngine.Network.Client
{
    public class LidgrenTransform : LidgrenNetworkBehaviour
    {
        protected LidgrenGameObject _lidgrenGameObject;
        protected Vector3 _targetPosition;
        private float _interpolateTime;
        private float _leftDeltaTime;

       
        public float InterpolateFactor = 1.0f;
        public float RotateInterpolateFactor = 1.0f;
        public Vector3 _currentVelocity = Vector3.zero;
        protected Vector3 _currentDirection = Vector3.zero;
        protected Vector3 _currentBuffSpeed = Vector3.zero;


        public GameObject NetPositionPrefab;
        public bool NoPrediction = false;
        private GameObject _netPositionObject;
        protected Vector3 _localtargetPosition;
        public float _currentAngularVelocityDegree;
        public float _localTargetDegree = 0;
        /// <summary>
        /// SmoothDamp keeps its running velocity here between frames; it has to persist or the
        /// damping would restart every frame.
        /// </summary>
        private Vector3 _moveSpeed;
        protected float _targetRotationDegree;
        private float _currentRotationVelocity;
        /// <summary>
        /// Damped angle carried across frames in prediction mode; Start and OnDeserialize reseed it
        /// so that damping starts from the shown angle.
        /// </summary>
        private float _dampedDegree;

        /// <summary>
        /// Raised by SyncPosition and cleared by FixedUpdate in prediction mode or by Update
        /// otherwise, so each sync is used once.
        /// </summary>
        protected bool _useSyncData = false;
        protected Vector3 _lastTargetPostion;
        protected float _currentServerTime;

        public void Start()
        {
            _lidgrenGameObject = GetComponent<LidgrenGameObject>();
            // Start has to run before any move arrives, since it wires SyncPosition and seeds the
            // local targets from the current transform.
            _lidgrenGameObject.DoPositionHandler += SyncPosition;
            if (NetPositionPrefab != null)
            {
                _netPositionObject = Instantiate(NetPositionPrefab);
            }
            _localtargetPosition = transform.position;
            _lastTargetPostion = _localtargetPosition;
            _localTargetDegree = transform.rotation.eulerAngles.z;
            _dampedDegree = _localTargetDegree;
            
        }

       

        void FixedUpdate()
        {
            if (NoPrediction == false)
            {
                PredicatePosition();
                // The flag is consumed here, so the next physics step integrates velocity instead
                // of extrapolating from the same server state again.
                _useSyncData = false;
                return;
            }
        }

        private void Update()
        {
            if (NoPrediction == false)
            {
                // smoothTime is InterpolateFactor times the frame time, e.g. factor 1 at 60 fps
                // gives about 0.0167 s; a larger factor follows more slowly.
                transform.position = Vector3.SmoothDamp(transform.position, _localtargetPosition, ref _moveSpeed,
                InterpolateFactor*Time.deltaTime);
                _lastTargetPostion = _localtargetPosition;
                float damped = Mathf.SmoothDampAngle(_dampedDegree, _localTargetDegree,
                    ref _currentRotationVelocity,
                RotateInterpolateFactor*Time.deltaTime);
                _dampedDegree = damped;
                Logger.LogFormat("current={0}, target={1}, damped={2}", transform.rotation.eulerAngles.z, _localTargetDegree, damped);
                gameObject.transform.rotation = Quaternion.AngleAxis(damped, Vector3.forward);
            }
            else
            {
                // Without prediction the transform moves only on the frame after a sync and stays
                // put until the next one.
                if (_useSyncData)
                {
                    _useSyncData = false;

                    transform.position = Vector3.SmoothDamp(transform.position, _targetPosition, ref _moveSpeed,
                InterpolateFactor * Time.deltaTime);
                    _lastTargetPostion = _localtargetPosition;
                    float damped = Mathf.SmoothDampAngle(transform.rotation.eulerAngles.z, _targetRotationDegree,
                        ref _currentRotationVelocity,
                    RotateInterpolateFactor * Time.deltaTime);
                    Logger.LogFormat("current={0}, target={1}, damped={2}", transform.rotation.eulerAngles.z,
                        _localTargetDegree, damped);
                    gameObject.transform.rotation = Quaternion.AngleAxis(damped, Vector3.forward);
                }
                
            }
        }

        private void SyncPosition(Vector2 targetPos, Vector2 targetVelocity, NetMoveMsg msg)
        {
            _targetPosition = targetPos;
            _currentVelocity = targetVelocity;
            // Angles arrive in radians and are kept in degrees, e.g. 3.1416 rad becomes 180°.
            _currentAngularVelocityDegree = Mathf.Rad2Deg * msg.Object.Transform.AngularVelocity;
            _targetRotationDegree = Mathf.Rad2Deg * msg.Object.Transform.RotationAngleRadius;
            _localTargetDegree = _targetRotationDegree;
            // Direction and buff speed keep their previous values when the message leaves them
            // out.
            if (msg.Direction != null)
            {
                _currentDirection = new Vector3(msg.Direction.X, msg.Direction.Y, 0);
            }
            if (msg.BuffSpeed != null)
            {
                _currentBuffSpeed = new Vector3(msg.BuffSpeed.X, msg.BuffSpeed.Y, 0);
            }
            _currentServerTime = msg.CurrentTimeS;

            Logger.LogFormat("sync object transform, net id={0}, new target pos={1}, current target pos={4}, velocity={2}, current pos={3}, frame={5}, prefab={6}",
                    _lidgrenGameObject.Id,
                    targetPos,
                    targetVelocity,
                    transform.position,
                    _localtargetPosition,
                    Time.frameCount,
                    _lidgrenGameObject.PrefabId);


            // The optional marker shows the raw server position, with no prediction or damping.
            if (_netPositionObject != null)
            {
                _netPositionObject.transform.position = _targetPosition;
            }
            _useSyncData = true;
            return;
        }

        protected override void OnHandlerMessage(NetMessage msg)
        {
            // Only this command is handled; every other command is dropped, with no handler-table
            // lookup and no warning.
            if (msg.Command == 6)
            {
                OnObjectMove(msg.GetMessage<NetMoveMsg>());
                
            }
        }

        private void OnObjectMove(NetMoveMsg msg)
        {
            var netObject = msg;
            var pos = new Vector2(netObject.Object.Transform.Position.X,
                netObject.Object.Transform.Position.Y);
            var velocity = new Vector2(netObject.Object.Transform.Velocity.X, netObject.Object.Transform.Velocity.Y);
            SyncPosition(pos, velocity, msg);
        }


        void OnDestroy()
        {
            Destroy(_netPositionObject);
        }

        public virtual void PredicatePosition()
        {
            var realVelocity = _currentVelocity;
            gameObject.transform.rotation = Quaternion.FromToRotation(Vector2.up, realVelocity);

            if (_useSyncData)
            {
                // The calibration estimates how much client time has passed since the sync's
                // server time, and the last server state is pushed forward by it, e.g. target (10,
                // 0), velocity (2, 0) and 0.1 s give (10.2, 0).
                float deltaTime = _lidgrenGameObject.TimeCalibration.GetEstimateClientDeltaTime(_currentServerTime, Time.time);
                Vector3 newPos = _targetPosition + _currentVelocity*deltaTime;
                _localTargetDegree = _targetRotationDegree + _currentAngularVelocityDegree*deltaTime;
                // The server time advanced by that estimate is fed back to the calibration, paired
                // with the current client time.
                _lidgrenGameObject.TimeCalibration.AddNewDiff(_currentServerTime + deltaTime, Time.time, false);
                _localtargetPosition = newPos;
                return;
            }

            // Between syncs the target advances one physics step at a time, e.g. velocity (2, 0)
            // with a 0.02 s step moves it 0.04 along x.
            _localTargetDegree += _currentAngularVelocityDegree*Time.fixedDeltaTime;
            _localtargetPosition += _currentVelocity*Time.fixedDeltaTime;
        }

        protected override uint MyHandlerId()
        {
            return (uint) NetObjHandlerId.Transform;
        }

        public override void OnDeserialize(BinaryReader reader, bool init)
        {
            // The payload is a 32-bit length followed by that many bytes of protobuf data.
            int len = reader.ReadInt32();
            byte[] protoBytes = reader.ReadBytes(len);
            MemoryStream ms = new MemoryStream(protoBytes);
            var protoTransform =
                ProtoUtils.GetProtoSerializer().Deserialize(ms, null, typeof(ProtoTransform)) as
                    ProtoTransform;

            // Position and rotation are set directly, without damping, and the damped angle is
            // then reseeded so the next Update starts from the new angle.
            transform.position = new Vector3(protoTransform.Position.X, protoTransform.Position.Y, 0f);
            transform.rotation = Quaternion.AngleAxis(protoTransform.RotationAngleRadius * Mathf.Rad2Deg, Vector3.forward);
            _dampedDegree = transform.rotation.eulerAngles.z;
            _currentVelocity = new Vector3(protoTransform.Velocity.X, protoTransform.Velocity.Y, 0);
            if (MyNetworkIdentity.PrefabId == 20002)
            {
                Logger.LogFormat("transform deserialized, pos={0}, vel={1}, prefab={2}, net id={3}, create time={4}", transform.position, _currentVelocity, MyNetworkIdentity.PrefabId, MyNetworkIdentity.NetId,
                    MyNetworkIdentity.ServerCreateTime);
            }
        }
    }
}
