/*
 * Wraps an IEnumerator coroutine with hooks. An optional begin action runs once, on the first
 * MoveNext. The finish action runs once, when the inner enumerator ends or throws, and receives
 * the exception or null. After that, MoveNext keeps returning false without touching the inner
 * enumerator, until Reset clears both flags.
 */
using System;
using System.Collections;

namespace BridaFen.Concurrency {
public class CoroutineDecorator : IEnumerator
{
	private readonly IEnumerator _decorated;
	private readonly Action<Exception, IEnumerator> _beginAction;
	private readonly Action<Exception, IEnumerator> _finishAction;

	private bool _began;
	private bool _finished;
	
	public CoroutineDecorator(IEnumerator coroutine, Action<Exception, IEnumerator> finishAction)
		: this(coroutine, null, finishAction)
	{
	
	}
	
	public CoroutineDecorator(
		IEnumerator coroutine, 
		Action<Exception, IEnumerator> beginAction,
		Action<Exception, IEnumerator> finishAction)
	{
		_decorated = coroutine;
		_beginAction = beginAction;
		_finishAction = finishAction;
	}
	
	public object Current {
		get { return _decorated.Current;	}
	}
	
	public void Reset()
	{
		_began = false;
		_finished = false;
		_decorated.Reset();
	}

	public bool MoveNext()
	{
		if (!_began)
		{
			_began = true;
			if (null != _beginAction)
			{
				_beginAction(null, _decorated);
			}
		}
		
		if (_finished)
		{
			return false;
		}

		bool result = false;
		Exception exception = null;
		try
		{
			result = _decorated.MoveNext();
		}
		catch(Exception e) {
			exception = e;
		}
	
		if (null != exception || !result)
		{
			if (null != _finishAction)
			{
				_finishAction(exception, _decorated);
			}
			_finished = true;
			if (null != exception)
			{
				// The caller still sees the failure, but only after the finish action has run and
				// the finished flag is set.
				throw exception;
			}
			return false;
		}
		return true;
	}
}
}
