// Level 3 "loading": LoadingScript loads GameMainScript.nextScensIdx.
using UnityEngine;

public static class LoadingLevel {
	public static void Build () {
		Make.MainCamera ("MainCamera", null, 5);
		Make.Add<LoadingScript> ("Loading");
	}
}
