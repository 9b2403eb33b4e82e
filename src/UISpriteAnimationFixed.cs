using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This script allows you to create an animated sprite. This is mostly going to be used by tileable sprites
/// as this script won't handle dimensions of the animated sprite -- the sprite's dimensions must be fixed.
/// The script must be attached to the same game object that has the UISprite on it.
/// Sprites must be named consistently, like "Run0001", "Run0002", "Run0003", etc. 
/// </summary>

[RequireComponent(typeof(UISprite))]
public class UISpriteAnimationFixed : MonoBehaviour
{
	public bool showNow=false;
	/// <summary>
	/// Number of frames in the animation.
	/// </summary>
	
	public int frames { get { return mSpriteNames.Count; } }
	
	/// <summary>
	/// Frames per second.
	/// </summary>
	
	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
	public float deltaTime=0f;
	public float dt;
	private float lastAnimationTime;
	/// <summary>
	/// Name prefix used to filter sprites from the sprite atlas.
	/// </summary>
	
	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }
	
	/// <summary>
	/// Whether the animation will loop.
	/// </summary>

	public bool loop { get { return mLoop; } set { mLoop = value; } }

	/// <summary>
	/// Whether the animation is still playing.
	/// </summary>
	
	public bool isPlaying { get { return mActive; } }
	
	public int mFPS = 30;
	public string mPrefix = "";
	public bool mLoop = true;
	
	bool mActive = true;
	List<string> mSpriteNames = new List<string>();
	float mDelta = 0f;
	int mIndex = 0;
	UISprite mSprite;
	
	/// <summary>
	/// Orders names by length and then by text, so "Run10" comes after "Run9".
	/// </summary>
	int namePrefixComparer(string a1,string a2){
		if (a1.Length>a2.Length) {
			return 1;
		}else if (a1.Length<a2.Length){
			return -1;		
		}else {
			return a1.CompareTo(a2);
		}
	}
	

	void RebuildSpriteList ()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();

		if (mSprite != null && mSprite.atlas != null)
		{
			List<UISpriteData> sprites = mSprite.atlas.spriteList;
			
			for (int i = 0, imax = sprites.Count; i < imax; ++i)
			{
				UISpriteData sprite = sprites[i];

				// An empty prefix takes every sprite in the atlas.
				if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix))
				{
					mSpriteNames.Add(sprite.name);
				}
			}
			
			mSpriteNames.Sort(namePrefixComparer);
		}
	}

	/// <summary>
	/// Reset the animation to the beginning.
	/// </summary>
	
	public void Reset () { mActive = true; mIndex = 0; }
	
	
	
	/// <summary>
	/// Start playback from the start.
	/// </summary>
	/// 
	void Start(){
		RebuildSpriteList();
		if(!showNow){
			// Without showNow, the first play waits a random part of deltaTime, so copies do not
			// stay in step.
			lastAnimationTime=Time.time+UnityEngine.Random.Range(0,deltaTime);
		}else{
			lastAnimationTime=0;
		}
	}

	void Update ()
	{

		if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && mFPS > 0f )
		{
			// A pause of deltaTime follows each loop; lastAnimationTime of zero or less skips the
			// wait.
			if(Time.time>(lastAnimationTime+deltaTime) || (lastAnimationTime<=0) ){
				mDelta += Time.deltaTime;
				
				float rate = 1f / mFPS;
				
				if (rate < mDelta)
				{
					// Carries the leftover time forward, so at most one frame moves per Update.
					mDelta = (rate > 0f) ? mDelta - rate : 0f;
					
					if (mActive && mIndex < mSpriteNames.Count)
					{
						mSprite.alpha=1;
						mSprite.spriteName = mSpriteNames[mIndex];
					}
					
					// One more tick after the last frame restarts the pause; the sprite is hidden
					// while it waits, and stops for good when loop is off.
					if (mIndex >= mSpriteNames.Count)
					{
						mIndex = 0;
						mActive=loop;
						mDelta=0;
						lastAnimationTime=Time.time;
					}
					else
					{
						mIndex++;
					}
				}
			}else{
				mSprite.alpha=0;
			}
			
		}
		else
		{
			// With fewer than two frames, or when stopped, the sprite is hidden, not frozen.
			mSprite.alpha=0;
		}
	}
}
