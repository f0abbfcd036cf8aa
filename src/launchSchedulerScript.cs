/*
 * Reads groups of timed launches from a text file, then hands them out one per call as they come
 * due, picking each next group at random. Load must run before StartLaunch, and StartLaunch before
 * polling GetNextLaunchInfo. All three share the group array and the two cursors.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class ArrayIndexes
{
	public int[] indexes;	
}
public class LaunchInfo
{
	/// <summary>
	/// A group line can describe at most this many launches; a larger count fails on the array
	/// bounds.
	/// </summary>
	const int MAX_NUM_OF_INFO = 20;
	public int noOfLaunch;
	public float[] interval = new float[MAX_NUM_OF_INFO];
	public int[] pieces = new int[MAX_NUM_OF_INFO];
	public int[] region = new int[MAX_NUM_OF_INFO];
	public int[] angle = new int[MAX_NUM_OF_INFO];
	
	public LaunchInfo()
	{
		for(int i=0; i<MAX_NUM_OF_INFO; i++)
		{
			interval[i] = 0.0f;
			pieces[i] = 0;
			region[i] = 0;
			angle[i] = 0;
		}
	}
}
public class launchSchedulerScript  
{
	
	public int time;
	LaunchInfo[] launchInfo;
	int noOfLaunchInfo;
	
	/// <summary>
	/// curIdx1 picks the group, curIdx2 the launch within it.
	/// </summary>
	int curIdx1, curIdx2;
	float nextLaunchTime;
	/// <summary>
	/// Extra gap in seconds added before the first launch of each newly picked group; SetInterval
	/// changes it.
	/// </summary>
	float interval = 2.0f;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void Load(string fileName)
	{
		FileInfo theSourceFile = new FileInfo(fileName);
		StreamReader reader = null; 
		if (theSourceFile != null && theSourceFile.Exists)
		{
			reader = theSourceFile.OpenText();
		}
		if(reader==null)
		{
			Debug.Log("Read file fail: " + fileName);
			return;
		}
		// The first line gives the number of groups, and each following line is one group.
		string text = reader.ReadLine();
		int num;
		if(!int.TryParse(text, out num))
		{
			Debug.Log ("Fail to read num of group");
			reader.Close();
			return;
		}

		noOfLaunchInfo = num;
		launchInfo = new LaunchInfo[noOfLaunchInfo];
		for(int i=0; i<noOfLaunchInfo; i++)
			launchInfo[i] = new LaunchInfo();

		char[] sep = {',', '/'} ;
		int cnt = 0;
		for(int i=0;i<noOfLaunchInfo; i++)
		{
			bool bError = false;
			text = reader.ReadLine();
			if(string.IsNullOrEmpty(text))
				continue;
			// For "2,0.5,1,3/1.0,2,4" the count is 2, then launch j reads interval, region and
			// angle at j*3+1 to j*3+3, so launch 1 gets 1.0, 2 and 4.
			string[] data = text.Split(sep);
			if(!int.TryParse(data[0], out launchInfo[cnt].noOfLaunch))
				bError = true;
			else
			{
				for(int j=0; j<launchInfo[cnt].noOfLaunch; j++)
				{
					if(!float.TryParse(data[j*3+1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out launchInfo[cnt].interval[j])
					   || !int.TryParse(data[j*3+2], out launchInfo[cnt].region[j])
					   || !int.TryParse(data[j*3+3], out launchInfo[cnt].angle[j])
					   )
						bError = true;
					launchInfo[cnt].pieces[j] = 1;
				}
			}
			cnt++;
			if(bError)
				Debug.Log ("Fail to parse launch info: " + text);
		}
		Debug.Log ("Read launch: " + cnt + " count");
		noOfLaunchInfo = cnt;
		
		reader.Close();
	
	}
	public void SetInterval(float time)
	{
		interval = time;
	}
	
	public void StartLaunch()
	{
		curIdx1 = Random.Range(0, noOfLaunchInfo);
		curIdx2 = 0;
		nextLaunchTime = Time.time + launchInfo[curIdx1].interval[curIdx2];
	}
	public bool GetNextLaunchInfo(out int piece, out int launcherIdx, out int angleIdx)
	{
		piece = 0;
		launcherIdx = 0;
		angleIdx = 0;
		// At most one launch is returned per call, and the next due time counts from now, so late
		// polling delays the rest.
		if(Time.time > nextLaunchTime)
		{
			piece = launchInfo[curIdx1].pieces[curIdx2];
			launcherIdx = launchInfo[curIdx1].region[curIdx2];
			angleIdx = launchInfo[curIdx1].angle[curIdx2];
			curIdx2++;
			if(curIdx2 > launchInfo[curIdx1].noOfLaunch-1)
			{
				curIdx1 = Random.Range(0, noOfLaunchInfo);
				curIdx2 = 0;
				nextLaunchTime = Time.time + interval + launchInfo[curIdx1].interval[curIdx2];
			}
			else
				nextLaunchTime = Time.time + launchInfo[curIdx1].interval[curIdx2];
			return true;
		}
		return false;
		
	}
}
