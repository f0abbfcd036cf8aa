// Stand-in for the App42 SDK's session namespace: Leaderboard imports it but calls nothing in it,
// so it holds only this empty type to make the namespace exist.
namespace com.shephertz.app42.paas.sdk.csharp.session {
	internal static class SessionNamespace {}
}
