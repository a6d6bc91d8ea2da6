/*
 * Contract for one HTTP request whose body, path, headers, parameters, cookies, timeout, retries,
 * attempt and priority are set by separate calls; Exec takes the method, a two-object callback and
 * a delay that defaults to 0.
 */
using System;
using System.Net;
using System.Collections.Generic;

namespace BridaFen.EvreRix
{
	public interface HTTPHandler
	{
	        void Body(String body);
	       
	        void Path(String path);
	       
	        void Header(String key, String value);
	        
	        Dictionary<String, String> Headers();
	        
	        void Param(String key, String value);
	        
	        Dictionary<String, String> Parameters();
	
	        void Timeout(int timeout);
	        
	        void Retries(int retries);
	
	        void Attempt(int attempt);
	        
	        void HighPriority(Boolean highPriority);
	
	        void Exec(string method, Action<Object, Object> callback, int delay = 0);
	        
	        void Cancel();
	
	        void Cookie(Cookie cookie);
	        
	        void Cookies(CookieCollection cookieCollection);

	        /// <summary>
	        /// Both connection callbacks are write-only properties, so they can be assigned but not
	        /// read back.
	        /// </summary>
	        Action LostNetworkConnectionCallback { set; }

	        Action RecoveredNetworkConnectionCallback { set; }
	}
}
