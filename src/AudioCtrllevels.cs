/*
 * Forwards this scene's audio button to the persistent AudioCtrl and resyncs its sprite.
 */
using UnityEngine;




public class AudioCtrllevels : MonoBehaviour
	
{
	

	void Start()
	
	
		
		
	{
		AudioCtrl.instance.ChangeAudioButtonSpriteWhenLevelChang();


	}
	
	public void bg_music_off()
	{
		AudioCtrl.instance.bg_music_off();
		
	}
}
