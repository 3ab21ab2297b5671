/*
 * Connects one networked hero object to the game server. Each Send method builds a NetMessage with
 * a protobuf payload and passes it to SendHandlerMessage. Server replies reach the methods tagged
 * with the Message attribute by command id, and those methods raise C# events for other client
 * components. OnDeserialize reads the player id and sync data when the object spawns, and
 * OnNetworkStart then asks the server for skill info if this is the local player. Respawn uses a
 * position stored by the death reply, and transport replies drive iTween movement and scaling,
 * with PreviousScaler carrying the scale from pipe entry to pipe exit.
 */
using System;
using System.Collections.Generic;
using Assets.Code.Models.Skills;
using GameServer.Network.Protocol;
using GameServer.ServerGameEngine.Network;
using GameServer.ServerGameEngine.Network.Client;
using MeltaLin.Protocol;
using UnityEngine;

namespace Assets.Code.Control
{
	public class HeroMessageHandler : LidgrenNetworkBehaviour
	{
		public event Action<bool> OnNeedAI;

		/// <summary>
		/// Shared by SendDirJoystickChange and SendGetSkillInfo. Each of them calls Reset to
		/// overwrite the command and payload, so neither may rely on what the other left in it.
		/// </summary>
		private NetMessage _netMessage = new NetMessage(NetCommand.CS_SERVICE_SELF, null);

		public event Action<object> OnDie;

		public event Action<object> OnBorn;

		/// <summary>
		/// Uses the BuffChangeHandler delegate declared at the bottom of the class, which takes
		/// five arguments where the other events take one or two.
		/// </summary>
		public event BuffChangeHandler OnBuffChanged;

		public event Action<SkillInfoMsg> OnSkillInfoChanged;

		public event Action<int, bool> OnSkillUsed;

		public event Action<PlayerChatMessage> OnChatMessage;

		public event Action<ProtoKeyValue> OnUpdateKeyValue;

		public event Action<UpdateScoreRsp> OnScoreUpdate;
		public event Action<UpgradeInfo> OnUpgradeInfo;

		public event Action<List<int>> OnRuneSkillUpdate;

		/// <summary>
		/// Read by SendSkill as the aim direction, so it must be set before a skill is sent; this
		/// class never writes it.
		/// </summary>
		public Vector2 WheelDir;

		public LidgrenTransformSnapShot SyncTransform;

		public PlayerCreateInfo PlayerNetInfo = new PlayerCreateInfo();

		public PlayerStateSyncInfo SyncInfo = new PlayerStateSyncInfo();

		public float JoystickMoveAngleThreshold = 0.5f;

		/// <summary>
		/// Written by OnReceiveDieMessage and read by OnReceiveRespawnMessage. If a respawn arrives
		/// before any death reply, the hero moves to the default zero vector.
		/// </summary>
		private Vector3 _respawnPosition;

		private HeroNetController _heroController;


		private void Start()
		{
			// Looks up the component only when it was not assigned beforehand, so an assigned
			// reference is kept.
			if (SyncTransform == null)
			{
				SyncTransform = GetComponent<LidgrenTransformSnapShot>();
			}
			_heroController = GetComponent<HeroNetController>();
		}

		/// <summary>
		/// Sends three separate requests, one per skill, all through the shared _netMessage. Each
		/// answer arrives in OnReceiveSkillStatusChange.
		/// </summary>
		void GetInitData()
		{
			SendGetSkillInfo((int)SkillId.SkillThrowing);
			SendGetSkillInfo((int)SkillId.SkillBigger);
			SendGetSkillInfo((int)SkillId.SkillFaster);
		}

		protected override uint MyHandlerId() {
			return (uint)PlayerHandlerId.PlayerMessageHandlerId;
		}

		/// <summary>
		/// Reads in a fixed order: the id string, then PlayerNetInfo, then SyncInfo. This order
		/// must match the writer's, or every later field is misread.
		/// </summary>
		public override void OnDeserialize(System.IO.BinaryReader reader, bool init) {
			string pid = reader.ReadString();
			MyNetworkIdentity.PlayerId = pid;
			// For an id such as "abc==1", the split gives two parts, "abc" and "1". The first part
			// is compared with the local client's PlayerId, and OnNeedAI gets true on a match. In
			// this two-part case IsLocalPlayer is forced false. Any other id shape leaves
			// IsLocalPlayer as it was and does not raise OnNeedAI.
			var split = pid.Split(new string[]{"=="}, StringSplitOptions.RemoveEmptyEntries);
			if (split.Length == 2) {
				var isLocal = false;
				if (split[0] == NetworkManager.Instance.Client.PlayerId) {
					isLocal = true;
				}
				if (OnNeedAI != null) {
					OnNeedAI.Invoke(isLocal);
				}
				MyNetworkIdentity.IsLocalPlayer = false;
			}
			PlayerNetInfo.OnDeserialize(reader);
			SyncInfo.OnDeserialize(reader);
		}

		/// <summary>
		/// Only the local player's copy requests init data, so each client asks once for its own
		/// hero.
		/// </summary>
		public override void OnNetworkStart() {
			if (MyNetworkIdentity.IsLocalPlayer) {
				Logger.LogFormat("player start, now get init data");
				GetInitData();
			}
		}

		public void SendDirJoystickChange(Vector2 dir) {
			// Reuses the shared message instead of allocating one, since joystick changes can be
			// sent often.
			_netMessage.Reset ((int)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_DIR_REQ, null);
			var msg = _netMessage.CreateMessage<DirJoystickChangeReq> ();
			msg.Direction = Assets.Code.Network.ProtobufConvert.Convert (dir);
			SendHandlerMessage (_netMessage, true);
		}

		public void SendSkill(SkillId skillId) {
			// Builds a new message each call, taking the skill id and the current WheelDir.
			var sendMessage = new NetMessage((NetCommand)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_SKILL_USE_REQ, null);
			var req = sendMessage.CreateMessage<SkillUseReqRsp>();
			req.SkillId = (int)skillId;
			req.Direction = Assets.Code.Network.ProtobufConvert.Convert (WheelDir);
			SendHandlerMessage (sendMessage);
		}


		public void SendGetGameInfo() {
			var req = new NetMessage ((NetCommand)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_GAME_INFO_REQ, null);
			SendHandlerMessage (req);
		}

		public void SendRespawnImmediately() {
			var req = new NetMessage ((NetCommand)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_RESPAWN, null);
			// Uses Lidgren's ReliableSequenced delivery for the respawn request.
			req.SetChannel (Lidgren.Network.NetDeliveryMethod.ReliableSequenced);
			SendHandlerMessage (req);
		}

		public void SendChat(string chatContent) {
			var req = new NetMessage ((NetCommand)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_CHAT_REQ, null);
			var chatMsg = req.CreateMessage<PlayerChatMessage> ();
			chatMsg.ChatContent = chatContent;
			SendHandlerMessage (req);
		}

		public void SendGetSkillInfo(int skillId) {
			_netMessage.Reset ((int)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_SKILL_INFO_LIST_REQ, null);
			var skill = _netMessage.CreateMessage<SkillInfoMsg> ();
			skill.SkillId = skillId;
			SendHandlerMessage (_netMessage);
		}

		public void SendPing() {
			var req = new NetMessage ((NetCommand)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_PING, null);
			var msg = req.CreateMessage<PingMessage> ();
			SendHandlerMessage (req, true);
		}

		public void SendGetLevelUpgrade() {
			var req = new NetMessage ((NetCommand)CS_SERVCIE_HERO_CMD.CS_SERVICE_HERO_CMD_UPGRADE, null);
			var msg = req.CreateMessage<NullMessage> ();
			SendHandlerMessage (req, true);
		}
		public void SendChooseUpgrade(int id) {
			var req = new NetMessage ((NetCommand)CS_SERVCIE_HERO_CMD.CS_SERVICE_HERO_CMD_CHOOSE_UPGRADE, null);
			var msg = req.CreateMessage<ChooseUpgradeInfo> ();
			msg.UpgradeId = id;
			SendHandlerMessage (req, true);
		}

		public void SendUseRuneSkill(int runeItemId) {
			var req = new NetMessage ((NetCommand)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_USERUNT_SKILL, null);
			var msg = req.CreateMessage<UseRuneSkillReq> ();
			msg.RuneItemId = runeItemId;
			SendHandlerMessage (req, true);
		}

		/// <summary>
		/// The first three guide types send both an event and the converted position. FinishGuide
		/// sends only the event. Any other type still sends the message, with no event or position
		/// set.
		/// </summary>
		public void SendGuideInfo(GuideType type, Vector2 pos) {
			var req = new NetMessage ((NetCommand)CS_SERVCIE_HERO_CMD.HERO_SERVICE_CMD_GUIDE, null);
			var msg = req.CreateMessage<GuideLevelEventReq> ();
			switch (type) {
			case GuideType.StarBoxGuide:
				msg.Event = GuideLevelEventReq.EventType.PlayerOpenStartBox;
				msg.Position = Assets.Code.Network.ProtobufConvert.Convert (pos);
				break;
			case GuideType.QuestionBoxGuide:
				msg.Event = GuideLevelEventReq.EventType.PlayerFinishedStarBox;
				msg.Position = Assets.Code.Network.ProtobufConvert.Convert (pos);
				break;
			case GuideType.EnemyGuide:
				msg.Event = GuideLevelEventReq.EventType.PlayerEncounterEnemy;
				msg.Position = Assets.Code.Network.ProtobufConvert.Convert (pos);
				break;
			case GuideType.FinishGuide:
				msg.Event = GuideLevelEventReq.EventType.PlayerStartGoalCountDown;
				break;
			default:
				break;
			}
			SendHandlerMessage (req, true);
		}

		/// <summary>
		/// Pause and resume share the guide command with SendGuideInfo and differ only in the event
		/// value.
		/// </summary>
		public void PauseGame() {
			var req = new NetMessage ((NetCommand)CS_SERVCIE_HERO_CMD.HERO_SERVICE_CMD_GUIDE, null);
			var msg = req.CreateMessage<GuideLevelEventReq> ();
			msg.Event = GuideLevelEventReq.EventType.PlayerPauseGame;
			SendHandlerMessage (req, true);
		}

		public void ResumeGame() {
			var req = new NetMessage ((NetCommand)CS_SERVCIE_HERO_CMD.HERO_SERVICE_CMD_GUIDE, null);
			var msg = req.CreateMessage<GuideLevelEventReq> ();
			msg.Event = GuideLevelEventReq.EventType.PlayerResumeGame;
			SendHandlerMessage (req, true);
		}

		/// <summary>
		/// Logs the arrival time of the ping reply.
		/// </summary>
		[Message((uint)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_PING, typeof(PingMessage))]
		void OnReceivePing(NetMessage message) {
			var msg = message.GetMessage<PingMessage> ();
			var pingms = (int)(Time.time * 1000) - msg.ClientTimeMs;
			Debug.LogWarningFormat ("recv ping message:{0}", Utils.Utils.CurrentTimeMs());
		}

		/// <summary>
		/// The death reply carries the position used later by OnReceiveRespawnMessage, so it is
		/// stored before OnDie fires. Subscribers get the whole reply object, kill info included.
		/// </summary>
		[Message((uint)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_RESPAWN_RESP, typeof(PlayerRespawnRsp))]
		public void OnReceiveDieMessage(NetMessage message) {
			var dieMessage = message.GetMessage<PlayerRespawnRsp> ();
			_respawnPosition = Assets.Code.Network.ProtobufConvert.Convert (dieMessage.RespawnPosition).Value;
			var killInfo = dieMessage.KillInfo;
			Logger.LogFormat ("player {0} killed player {1}, killcombo={2}, terminatedKillcombo={3}", killInfo.KillerId, killInfo.DeadId, killInfo.KillCombo, killInfo.TerminatedKillCombo);
			if (OnDie != null) {
				OnDie (dieMessage);
			}
		}

		/// <summary>
		/// Skips the respawn if the hero is already alive or respawn has been stopped (see
		/// OnReceiveStopRespawn). Otherwise it moves to the stored position, turns snapshot syncing
		/// back on and raises OnBorn with the transform.
		/// </summary>
		[Message((uint)CS_SERVCIE_HERO_CMD.CS_SERVICE_HERO_CMD_RESPAWN, typeof(NullMessage))]
		public void OnReceiveRespawnMessage(NetMessage message) {
			Logger.LogFormat ("player respawn, net id={0}", MyNetworkIdentity.NetId);
			if (_heroController.HasState (PlayerState.PlayerALive) || _heroController.IsStopRespawn)
				return;
			transform.position = _respawnPosition;
			SyncTransform.enabled = true;
			if (OnBorn != null) {
				OnBorn (transform);
			}
		}

		/// <summary>
		/// Unpacks the buff object and casts its type to BuffType before passing the fields, in
		/// order, to OnBuffChanged.
		/// </summary>
		[Message((uint)CS_SERVCIE_HERO_CMD.CS_SERVICE_HERO_CMD_BUFF_APPLY, typeof(PlayerBuffApplyRsp))]
		public void OnApplyBuffMessage(NetMessage msg) {
			var buffRsp = msg.GetMessage<PlayerBuffApplyRsp> ();
			var type = buffRsp.BuffObject.Type;
			var delay = buffRsp.BuffObject.BuffLifeTime;
			var value = buffRsp.BuffObject.BuffValue;
			var hasDuration = buffRsp.BuffObject.HasDuration;
			if (OnBuffChanged != null) {
				OnBuffChanged ((BuffType)type, delay, value, hasDuration, buffRsp.BuffObject.Id);
			}
		}

		/// <summary>
		/// The reply uses the same command id as the request. Subscribers get the skill id and
		/// whether the spell succeeded.
		/// </summary>
		[Message((uint)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_SKILL_USE_REQ, typeof(SkillUseReqRsp))]
		public void OnReceiveSkillUse(NetMessage msg) {
			var skillRsp = msg.GetMessage<SkillUseReqRsp> ();
			var skillId = skillRsp.SkillId;
			if (OnSkillUsed != null) {
				OnSkillUsed (skillId, skillRsp.SpellSucceedResult);
			}
		}

		/// <summary>
		/// Answers SendGetSkillInfo on the same command id, one reply per requested skill.
		/// </summary>
		[Message((uint)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_SKILL_INFO_LIST_REQ, typeof(SkillInfoMsg))]
		void OnReceiveSkillStatusChange(NetMessage msg) {
			var msgRsp = msg.GetMessage<SkillInfoMsg> ();
			Logger.LogFormat ("receive skill info, skill id={0}, status={1}", msgRsp.SkillId, msgRsp.SkillStatus);
			if (OnSkillInfoChanged != null) {
				OnSkillInfoChanged (msgRsp);
			}
		}

		[Message((uint)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_GAME_INFO_REQ, typeof(GameInfoRsp))]
		void OnReceiveGameInfo(NetMessage msg) {
		}

		[Message((uint)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_CHAT_REQ, typeof(PlayerChatMessage))]
		void OnPlayerChat(NetMessage message) {
			var msgObj = message.GetMessage<PlayerChatMessage> ();
			if (OnChatMessage != null) {
				OnChatMessage (msgObj);
			}
		}

		/// <summary>
		/// Returns before parsing when nobody listens. Otherwise it raises the event once for each
		/// key-value pair, in list order.
		/// </summary>
		[Message((uint)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_UPDATE_VALUE, typeof(GameUpdateValueMsg))]
		void OnReceiveUpdateValue(NetMessage message) {
			if (OnUpdateKeyValue == null) {
				return;
			}
			var msg = message.GetMessage<GameUpdateValueMsg> ();
			foreach (var kv in msg.KVList) {
				OnUpdateKeyValue (kv);
			}
		}

		/// <summary>
		/// Sets state on the controller that OnReceiveRespawnMessage checks through IsStopRespawn
		/// before moving the hero.
		/// </summary>
		[Message((uint)CS_SERVCIE_HERO_CMD.CS_SERVICE_HERO_CMD_STOP_RESPAWN, typeof(NullMessage))]
		void OnReceiveStopRespawn(NetMessage message) {
			_heroController.StopRespawn ();
		}

		/// <summary>
		/// Parses the payload only when there is a subscriber.
		/// </summary>
		[Message((uint)CS_SERVCIE_HERO_CMD.CS_SERVICE_HERO_CMD_SCORE_SYNC, typeof(UpdateScoreRsp))]
		void OnReceiveScoreUpdate(NetMessage message) {
			if (OnScoreUpdate != null) {
				var msg = message.GetMessage<UpdateScoreRsp> ();
				OnScoreUpdate (msg);
			}
		}

		[Message((uint)CS_SERVCIE_HERO_CMD.CS_SERVICE_HERO_CMD_TRANSPORT, typeof(TransportMessage))]
		void OnReceiveTransport(NetMessage message) {
			var msg = message.GetMessage<TransportMessage> ();
			// Result and TransportedResult turn off snapshot syncing and schedule a snap to the
			// final position after 0.8 s. Meanwhile the hero jumps to MoveBeginPos and tweens by
			// MoveDir over 0.7 s, so the snap lands after the tween ends. Any other action clears
			// the snapshot state and turns syncing back on.
			if (msg.TransAction == TransportMessage.Action.Result || msg.TransAction == TransportMessage.Action.TransportedResult) {
				var endPosition = Assets.Code.Network.ProtobufConvert.Convert (msg.Position);
				SyncTransform.StartSync = false;
				if (endPosition.HasValue) {
					StartCoroutine (DelayTask (0.8f, () => {
						transform.position = endPosition.Value;
					}));
				}
				var moveDir = Assets.Code.Network.ProtobufConvert.Convert (msg.MoveDir);
				var beginPos = Assets.Code.Network.ProtobufConvert.Convert(msg.MoveBeginPos);
				if (beginPos != null) {
					transform.position = beginPos.Value;
				}
				if (moveDir != null) {
					var dir = moveDir.Value;
					// Cancels running tweens so the new move and scale do not stack on an
					// unfinished one.
					iTween.Stop (gameObject);
					iTween.MoveBy (gameObject, dir, 0.7f);
					// Result saves the current scale, shrinks to a third and plays "PipeIn".
					// TransportedResult restores the saved scale if the hero has PlayerBigger,
					// otherwise scale one, and plays "PipeOut".
					if (msg.TransAction == TransportMessage.Action.Result) {
						PreviousScaler = gameObject.transform.localScale;
						iTween.ScaleTo (gameObject, Vector3.one / 3f, 0.7f);
						global::Code.Control.RangeEventController.Instance.SendSoundEvent("PipeIn", transform.position);
					} else {
						if (_heroController.HasState (PlayerState.PlayerBigger)) {
							iTween.ScaleTo (gameObject, PreviousScaler, 0.7f);
						} else {
							iTween.ScaleTo (gameObject, Vector3.one, 0.7f);
						}
						global::Code.Control.RangeEventController.Instance.SendSoundEvent("PipeOut", transform.position);
					}
				}
			} else {
				var endPosition = Assets.Code.Network.ProtobufConvert.Convert (msg.Position);
				SyncTransform.ClearState ();
				SyncTransform.StartSync = true;
				if (endPosition.HasValue) {
					Logger.LogFormat ("transporting.. to position {0}", endPosition.Value);
				}
			}
		}

		/// <summary>
		/// Waits t seconds of scaled game time, then runs the callback if it is not null.
		/// </summary>
		System.Collections.IEnumerator DelayTask(float t, Action callback) {
			yield return new WaitForSeconds (t);
			if (callback != null) {
				callback ();
			}
		}

		/// <summary>
		/// Forwards the rune item id list to subscribers as received.
		/// </summary>
		[Message((uint)CS_SERVCIE_HERO_CMD.CS_SERVCIE_HERO_CMD_UPDATERUNT_SKILL_LIST, typeof(RuneSkillListInfo))]
		void OnReceiveUpdateRuneSkill(NetMessage msg) {
			var msgRsp = msg.GetMessage<RuneSkillListInfo> ();
			var skillList = msgRsp.RuneItemIdList;
			if (OnRuneSkillUpdate != null) {
				OnRuneSkillUpdate (skillList);
			}
		}

		/// <summary>
		/// Set when a Result transport starts and read on TransportedResult. It holds Vector3.zero
		/// until the first Result.
		/// </summary>
		private Vector3 PreviousScaler;

		public delegate void BuffChangeHandler(BuffType buffType, float lifeTime, float value, bool hasDuration, int buffId);
	}
}
