// Stand-in for the Unity engine (UnityEngine): the components that the cards and the screens carry.
// Nothing is drawn or heard here: an Animation keeps the clip it played last, which the example prints.
using System.Collections.Generic;

namespace UnityEngine {
	public class AnimationClip : Object {
		public float length;
	}

	public class AnimationState {
		public float length;
	}

	public class Animation : Component {
		// The first clip added
		public AnimationClip clip;
		public string lastPlayed;
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

		public AnimationState this[string name] {
			// An unknown name throws here, unlike Unity, which gives null.
			get { return new AnimationState { length = clips[name].length }; }
		}

		public void AddClip (AnimationClip clip, string newName){
			clips[newName] = clip;
			if (this.clip == null)
				this.clip = clip;
		}

		public bool Play (string name){
			if (!clips.ContainsKey(name))
				return false;
			lastPlayed = name;
			return true;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class AudioSource : Component {
		public void Play (){
		}
	}
}
