/*
 * Holds pending requests keyed by RequestId until a JSON response names them. A matched request is
 * removed as it is returned, so each request is answered at most once.
 */
using UnityEngine;
using System.Collections.Generic;
using Hive.Json;

namespace Hive {
    internal class NativeRequestsDispatcher<T> where T : NativeRequest {

        Dictionary<int, T> _requests = new Dictionary<int, T>();

        public NativeRequestsDispatcher() {
        }

        /// <summary>
        /// A null request is ignored. Dictionary.Add throws when the same RequestId is already
        /// pending.
        /// </summary>
        public void Add(T req) {
            if (req != null) {
                _requests.Add(req.RequestId, req);
            }
        }

        public bool Remove(int reqId) {
            return _requests.Remove(reqId);
        }

        /// <summary>
        /// Matching uses RequestId alone, so the entry is removed even when it is a different
        /// object with the same id.
        /// </summary>
        public bool Remove(T req) {
            if (req == null) {
                return false;
            }
            T lreq;
            if (!_requests.TryGetValue(req.RequestId, out lreq)) {
                return false;
            }
            _requests.Remove(req.RequestId);
            return true;
        }

        public void Clear() {
            _requests.Clear();
        }

        public bool ParseJsonResponse(string msg, out JsonNode json, out T req) {
            req = null;
            json = null;

            if (string.IsNullOrEmpty (msg)) {
                return false;
            }

            json = JsonNode.ParseJsonString(msg);
            // A missing requestId reads as -1 and never matches. When no request matches, the
            // parsed json is still handed back to the caller.
            int reqId = json.OptInt32("requestId", -1);
            if (reqId >= 0 && _requests.TryGetValue(reqId, out req)) {
                _requests.Remove(reqId);
                return true;
            }

            return false;
        }
    }
}
