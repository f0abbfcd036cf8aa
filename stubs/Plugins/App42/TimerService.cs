// Stand-in for the App42 SDK's timer service: the "server time" is this machine's local time (DateTime.Now),
// the same clock GameMainScript saves with DateTime.Now.Ticks at the first start. Like every call it goes
// through the data file, so an unreachable file (an offline device) gives no time.
using System;
namespace com.shephertz.app42.paas.sdk.csharp.timer {

	// The reply of GetCurrentTime.
	public class ServerTime {
		DateTime time;
		internal ServerTime(DateTime time) { this.time = time; }
		public DateTime GetCurrentTime() { return time; }
		public override string ToString() { return "Current time " + time.ToString("yyyy-MM-dd HH:mm:ss"); }
	}

	public class TimerService : App42Service {
		internal TimerService() {}

		public void GetCurrentTime(App42CallBack cb) {
			Call(cb, d => new ServerTime(DateTime.Now));
		}
	}
}
