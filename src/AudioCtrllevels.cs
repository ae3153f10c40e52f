using UnityEngine;


using UnityEngine.UI;

using Random = UnityEngine.Random;
using DG.Tweening;

public class AudioCtrllevels : MonoBehaviour
	
{
	

	void Start()
	
	
		
		
	{
		// Relies on AudioCtrl having been created in an earlier scene so instance is set.
		AudioCtrl.instance.ChangeAudioButtonSpriteWhenLevelChang();


	}
	
	public void bg_music_off()
	{
		AudioCtrl.instance.bg_music_off();
		
	}
}
