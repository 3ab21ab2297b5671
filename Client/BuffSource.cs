/// <summary>
/// Fixed buff source ids, compared with BaseBuffObject.SourceId. Zero is never a source: a source
/// id of 0 is replaced by the target's InstanceId.
/// </summary>
public enum BuffSource
{
    Fever = 1,
    Skill = 2
}
