/*
 * Starts a mediation network from adapter settings and reports completion or failure through
 * optional integer callbacks.
 */
using System;
using System.Collections.Generic;

namespace Modules.MoPub
{
	public interface IMoPubMediatorInitializer
	{
		void Initialize(
			Dictionary<string, object> adapterInfoDictionary, 
			Action<int> completeCallback = null,
			Action<int> errorCallback = null);
	}
}
