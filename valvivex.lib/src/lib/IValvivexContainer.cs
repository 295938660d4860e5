/*
 * The core resolves by key and an anonymous-type argument object; the full container adds
 * shortcuts that omit either or both.
 */
using System;

namespace valvivex.lib
{
	public interface IValvivexContainerCore : IDisposable
	{
		T Resolve<T>(string key, object argumentsAsAnonymousType) where T : class;
	}

	public interface IValvivexContainer : IValvivexContainerCore, IDisposable
	{
		T Resolve<T>() where T : class;

		T Resolve<T>(object argumentsAsAnonymousType) where T : class;

		T Resolve<T>(string key) where T : class;
	}
}
