/*
 * Finds a multipart writer for a ServiceData by reflection: each type in the running assembly that
 * implements IMultiPartClient<T> is created and asked IsMine, and the first to accept supplies the
 * writer.
 */
using valvivex.bradelix.logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Common
{
	[ComVisible(false)]
	internal class MultiPartManager<T> : IDisposable
	{
		public void Dispose()
		{
		}

		public static IMultiPartWriter<T> GetMultiPartWriter(ServiceData<T> source)
		{
			try
			{
				Type TypeOfMultiPartWriter = typeof(IMultiPartClient<T>);
				System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
				IEnumerable<Type> multiPartWriters = from type in executingAssembly.GetTypes()
													 where type.GetInterfaces().Contains(TypeOfMultiPartWriter)
													 select type;
				System.Reflection.Assembly assembly;
				string fullName;

				foreach (Type t in multiPartWriters)
				{
					assembly = System.Reflection.Assembly.GetAssembly(t);
					fullName = assembly.GetName().FullName;
					// Creation by assembly name and type name needs a public parameterless
					// constructor, and a new instance is made for every candidate.
					object io = Activator.CreateInstance(fullName, t.FullName).Unwrap();
					IMultiPartClient<T> mp = (IMultiPartClient<T>)io;

					if (mp.IsMine(source))
					{
						return mp.GetMultiPartWriter();
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, such as a constructor or IsMine throwing, is logged and gives null,
				// the same result as no match.
				Logger.Exception(ex, false);
				return null;
			}

			return null;
		}
	}
}
