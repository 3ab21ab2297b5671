/*
 * Recycles IResetable objects on a stack. Store calls Return and pushes the object. New pops the
 * most recently stored object and calls its Reset with the argument, then the optional reset
 * action; when the stack is empty it constructs a new instance and runs the one-time init action
 * with the argument instead.
 */
using System;
using System.Collections.Generic;

public class ObjectPool<T> where T : class, IResetable, new()
{
    private int _maxObjectCount;
    Stack<T> _objectStack;
    Action<T> _resetAction;
    Action<T, object> _onetimeInitAction;

    public ObjectPool(int maxObjectCount, Action<T> ResetAction = null, Action<T, object> OnetimeInitAction = null)
    {
        _maxObjectCount = maxObjectCount;
        _objectStack = new Stack<T>();
        _resetAction = ResetAction;
        _onetimeInitAction = OnetimeInitAction;
    }

    public T New(object obj)
    {
        if (_objectStack.Count > 0)
        {
            var rlt = _objectStack.Pop();
            // Called through IResetable, so explicit implementations such as the bomb container's
            // are the ones that run.
            rlt.Reset(obj);
            if (_resetAction != null)
            {
                _resetAction(rlt);
            }
            return rlt;
        }
        else
        {
            var rlt = new T();
            if (_onetimeInitAction != null)
            {
                _onetimeInitAction(rlt, obj);
            }
            return rlt;
        }
    }

    public void Store(T obj)
    {
        obj.Return();
        _objectStack.Push(obj);
    }
}
