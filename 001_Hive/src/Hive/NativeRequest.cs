/*
 * Base for pending native calls; RequestId pairs each response with its request.
 */
using UnityEngine;
using Hive.Json;

namespace Hive {
    internal abstract class NativeRequest {

        public readonly int RequestId;

        public NativeRequest(int reqId) {
            this.RequestId = reqId;
        }
    }
}
