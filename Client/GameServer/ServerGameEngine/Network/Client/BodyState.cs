/*
 * Holds a 2D rigid body snapshot decoded from three network message variants, and supports
 * blending, extrapolating and summing snapshots. Each ConvertFromProto overload copies the frame
 * sequence first and fills pose and optional velocity only when it is nonzero. Step advances a
 * state in place by integrating its velocities until a time cap is reached.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using GameServer.Network.Protocol;
using GameServer.ServerGameEngine.Network.Client.Utils;
using UnityEngine;

namespace GameServer.ServerGameEngine.Network.Client {
    public class BodyState {
        public uint FrameSequence;
        public float ServerTime;
        public Vector2 Position;
        public float RotationRadians;
        public Vector2 Velocity;
        public float AngularVelocity;

        /// <summary>
        /// Total deltaTime applied by Step; once it reaches maxTime, the body stops moving.
        /// </summary>
        private float _totalStepTime = 0;

        public static BodyState ConvertFromProto(NetRigidBodyState state) {
            BodyState body = new BodyState();
            body.FrameSequence = state.FrameSequence;

            // When the sequence is 0 the message body is not read, and every other field keeps its
            // default.
            if (body.FrameSequence == 0) {
                return body;
            }

            body.Position = state.Object.Transform.Position.Convert().Value;
            body.RotationRadians = state.Object.Transform.RotationAngleRadius;

            // When velocity is absent, Velocity and AngularVelocity both stay zero.
            if (state.Object.Transform.Velocity != null) {
                body.Velocity = state.Object.Transform.Velocity.Convert().Value;
                body.AngularVelocity = state.Object.Transform.AngularVelocity;
            }

            body.ServerTime = state.ServerTime;

            return body;
        }

        public static BodyState ConvertFromProto(NetRigidBodyStateApproximation state) {
            BodyState body = new BodyState();
            body.FrameSequence = state.FrameSequence;

            if (body.FrameSequence == 0) {
                return body;
            }

            // Values are decoded relative to the ProtoUtils base values, and unlike the first
            // overload, ServerTime is not set.
            body.Position = state.Position.Convert(ProtoUtils.BasePosition).Value;
            body.RotationRadians = state.RotationAngleRadius.FloatApproximateFrom(ProtoUtils.BaseRotation);

            if (state.Velocity != null) {
                body.Velocity = state.Velocity.Convert(ProtoUtils.BasePosition).Value;
                body.AngularVelocity = state.AngularVelocity.FloatApproximateFrom(ProtoUtils.BaseRotation);
            }

            return body;
        }

        public static BodyState ConvertFromProto(NetRigidBodyStateAccuracy state) {
            BodyState body = new BodyState();
            body.FrameSequence = state.FrameSequence;

            if (body.FrameSequence == 0) {
                return body;
            }

            body.Position = state.Position.Convert().Value;
            body.RotationRadians = state.RotationAngleRadius;

            if (state.Velocity != null) {
                body.Velocity = state.Velocity.Convert().Value;
                body.AngularVelocity = state.AngularVelocity;
            }

            return body;

        }

        /// <summary>
        /// Amounts outside 0..1 extrapolate position and velocities, but rotation uses LerpAngle,
        /// which clamps the amount and takes the shorter arc, so 350° to 10° passes through 0°.
        /// FrameSequence and ServerTime stay 0.
        /// </summary>
        public static BodyState LerpUnclamp(BodyState stateStart, BodyState stateEnd, float amount) {
            return new BodyState {
                Position = Vector2.LerpUnclamped(stateStart.Position, stateEnd.Position, amount),
                Velocity = Vector2.LerpUnclamped(stateStart.Velocity, stateEnd.Velocity, amount),
                RotationRadians = Mathf.LerpAngle(stateStart.RotationRadians * Mathf.Rad2Deg, stateEnd.RotationRadians * Mathf.Rad2Deg, amount) * Mathf.Deg2Rad,
                AngularVelocity = Mathf.LerpUnclamped(stateStart.AngularVelocity, stateEnd.AngularVelocity, amount),
            };
        }

        public static BodyState LerpClamp(BodyState stateStart, BodyState stateEnd, float amount, float minAmount, float maxAmount) {
            // For example, amount 1.4 with maxAmount 1.2 becomes 1.2, which limits how far
            // extrapolation runs.
            amount = Mathf.Clamp(amount, minAmount, maxAmount);
            return LerpUnclamp(stateStart, stateEnd, amount);
        }

        public void Step(float deltaTime, float maxTime = 100) {
            ++FrameSequence;

            // The cap is checked before adding, so the last step can overshoot it. With maxTime 1
            // and steps of 0.4, the body moves at totals 0.4, 0.8 and 1.2 and then stops, while
            // FrameSequence keeps rising.
            if (_totalStepTime >= maxTime) {
                return;
            }

            _totalStepTime += deltaTime;

            Position += Velocity * deltaTime;
            RotationRadians += AngularVelocity * deltaTime;
        }

        /// <summary>
        /// Only position and rotation are summed, so the result has zero velocities, FrameSequence
        /// and ServerTime.
        /// </summary>
        public static BodyState operator +(BodyState a, BodyState b) {
            return new BodyState {
                Position = a.Position + b.Position,
                RotationRadians = a.RotationRadians + b.RotationRadians,
            };
        }
    }
}
