// Stand-in for the Farseer physics port for Unity (FarseerPhysics.*, FSBodyComponent, FSHelper,
// Microsoft.Xna.Framework.FVector2): a body holds its values, no simulation; forces and impulses
// are not integrated. Collision callbacks are raised by whoever owns the contact.
using System;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework;
using UnityEngine;

namespace Microsoft.Xna.Framework
{
    public struct FVector2
    {
        public float X;
        public float Y;

        public FVector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static FVector2 Zero { get { return new FVector2(0f, 0f); } }

        public float Length()
        {
            return (float)Math.Sqrt(X * X + Y * Y);
        }

        public void Normalize()
        {
            float length = Length();
            if (length > 0f)
            {
                X /= length;
                Y /= length;
            }
        }

        public static FVector2 operator +(FVector2 a, FVector2 b) { return new FVector2(a.X + b.X, a.Y + b.Y); }
        public static FVector2 operator -(FVector2 a, FVector2 b) { return new FVector2(a.X - b.X, a.Y - b.Y); }
        public static FVector2 operator *(FVector2 v, float f) { return new FVector2(v.X * f, v.Y * f); }
        public static FVector2 operator *(float f, FVector2 v) { return new FVector2(v.X * f, v.Y * f); }
        public static FVector2 operator /(FVector2 v, float f) { return new FVector2(v.X / f, v.Y / f); }
    }
}

namespace FarseerPhysics.Common
{
    public struct FixedArray2<T>
    {
        public T Item1;
        public T Item2;

        public T this[int index]
        {
            get { return index == 0 ? Item1 : Item2; }
            set { if (index == 0) Item1 = value; else Item2 = value; }
        }
    }
}

namespace FarseerPhysics.Dynamics
{
    [Flags]
    public enum Category
    {
        None = 0,
        All = int.MaxValue
    }

    public enum BodyType { Static, Kinematic, Dynamic }

    public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contact contact);

    public delegate void OnSeparationEventHandler(Fixture fixtureA, Fixture fixtureB);

    public class Body
    {
        public object UserData;
        public OnCollisionEventHandler OnCollision;
        public OnSeparationEventHandler OnSeparation;
        public float Mass = 1f;
        public float LinearDamping;
        public float AngularDamping;
        public FVector2 LinearVelocity;
        public FVector2 Position;
        public float Rotation;
        public bool Awake = true;

        /// <summary>
        /// Empty here. In Farseer, ApplyLinearImpulse changes LinearVelocity at once, by the
        /// impulse times the inverse mass. These methods change nothing, so velocity changes only
        /// when it is assigned.
        /// </summary>
        public void ApplyForce(FVector2 force) { }
        public void ApplyForce(FVector2 force, FVector2 point) { }
        public void ApplyLinearImpulse(FVector2 impulse) { }
    }

    public class Fixture
    {
        public Body Body;
        public object UserData;
    }
}

namespace FarseerPhysics.Dynamics.Contacts
{
    public class Contact
    {
        public Fixture FixtureA;
        public Fixture FixtureB;
        /// <summary>World normal and points that GetWorldManifold hands out, set by the contact's owner.</summary>
        public FVector2 Normal;
        public FixedArray2<FVector2> Points;

        /// <summary>
        /// Returns the stored Normal and Points. Farseer computes them from the contact's manifold
        /// and the transforms of both bodies.
        /// </summary>
        public void GetWorldManifold(out FVector2 normal, out FixedArray2<FVector2> points)
        {
            normal = Normal;
            points = Points;
        }
    }
}

public class FSBodyComponent : MonoBehaviour
{
    private Body _body;

    /// <summary>Created on first use at the object's position.</summary>
    public Body PhysicsBody
    {
        get { return _body ?? (_body = new Body { Position = FSHelper.Vector2ToFVector2(transform.position) }); }
    }
}

public static class FSHelper
{
    public static FVector2 Vector2ToFVector2(Vector2 v)
    {
        return new FVector2(v.x, v.y);
    }
}
