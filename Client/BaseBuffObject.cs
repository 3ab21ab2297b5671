/*
 * Base class for timed effects on a hero. It holds an id, type, source, lifetime and a float
 * value, and routes the public BeginBuff, EndBuff and DoUpdate calls to virtual hooks that
 * subclasses override. It also converts to and from BuffObjectProto.
 */
using MeltaLin.Protocol;
using SmartLocalization;
using UnityEngine;

public class BaseBuffObject
{
    public int Id;
    public float BuffLifeTime;
    public BuffType BuffType;
    public int SourceId;
    public object BuffValue;
    protected HeroObject TargetObject;
    public bool HasDuration = true;
    protected BuffKeyTuple BuffKey;

	//used for client construction from server
    public BaseBuffObject(BuffType bufftype, float buffValue, float buffLifeTime, int id)
    {
        BuffType = bufftype;
        BuffValue = buffValue;
        BuffLifeTime = buffLifeTime;
        Id = id;
    }

    public BaseBuffObject(float buffLifeTime, float buffValue, HeroObject target, int sourceId, int id)
    {
	    TargetObject = target;
		// A sourceId of 0 makes the target its own source: with InstanceId 7, SourceId becomes 7.
		// Only in that case is target dereferenced here.
		SourceId = sourceId == 0 ? target.InstanceId : sourceId;
		BuffValue = buffValue;
        BuffLifeTime = buffLifeTime;
		Id = id;
	}

    public void BeginBuff()
    {
        OnAddBuff();
    }
    protected virtual void OnAddBuff() { }

    // user defined execution when buff is removed
    public void EndBuff()
    {
        OnRemoveBuff();
    }

    protected virtual void OnRemoveBuff() { }

    public void DoUpdate()
    {
        OnUpdate();
    }

    protected virtual void OnUpdate() { }

    public BuffObjectProto ToProto(BuffObjectProto proto = null)
    {
        // Passing an existing proto fills it in place instead of allocating a new one.
        if (proto == null)
            proto = new BuffObjectProto();

        proto.Id = Id;
        proto.BuffLifeTime = BuffLifeTime;
        // This cast unboxes, so BuffValue must hold a boxed float, which both constructors store;
        // any other boxed type would throw InvalidCastException.
        proto.BuffValue = (float)BuffValue;
        proto.Type = (int)BuffType;
        proto.HasDuration = HasDuration;

        return proto;
    }

    public static BaseBuffObject FromProto(BuffObjectProto proto)
    {
        // The result is a plain BaseBuffObject with no target and SourceId 0, so its hooks do
        // nothing.
        BaseBuffObject obj = new BaseBuffObject((BuffType)proto.Type, proto.BuffValue, proto.BuffLifeTime, proto.Id);
        obj.HasDuration = proto.HasDuration;
        return obj;
    }
}
