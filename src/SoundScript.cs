/*
 * Builds one persistent audio object whose Start adds a separately configured AudioSource for each
 * Inspector-assigned effect clip and two looping music tracks loaded from Resources. Each source
 * is published through a static field so any script can play it directly, for example
 * SoundScript.Expl.Play(). Effects stay silent until played, and menu music starts right away only
 * when Menu.isMusic is set.
 */
using UnityEngine;

/// <summary>
/// The required AudioSource is not reused; Start adds its own sources alongside it.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundScript : MonoBehaviour 
{
	/// <summary>
	/// These statics stay null until Start runs, and a later instance's Start repoints them to that
	/// instance's sources.
	/// </summary>
	public static AudioSource udar = null;
	
	/// <summary>
	/// Holds five roar sources, filled in order from ZombieRoar1Clip to ZombieRoar5Clip.
	/// </summary>
	public static AudioSource[] ZombieRoar = new AudioSource[5];
	
	public static AudioSource BuyClick = null;
	public static AudioSource Expl = null;
	public static AudioSource Box = null;
	public static AudioSource Beep = null;
	public static AudioSource Door = null;
	public static AudioSource Gun = null;
	public static AudioSource Wheels = null;
	public static AudioSource Sign = null;
	public static AudioSource Crow = null;
	public static AudioSource CrushBus = null;
	public static AudioSource Finish = null;
	public static AudioSource Water = null;
	public static AudioSource WoodBridge = null;
	public static AudioSource WoodDoor = null;
	
	
	public static AudioSource MenuMusic = null;
	public static AudioSource RaceMusic = null;
	
	/// <summary>
	/// Clips are assigned in the Inspector; an unassigned clip leaves its source with no clip.
	/// </summary>
	public	AudioClip	udarClip;
	
	public	AudioClip	ZombieRoar1Clip;
	public	AudioClip	ZombieRoar2Clip;
	public	AudioClip	ZombieRoar3Clip;
	public	AudioClip	ZombieRoar4Clip;
	public	AudioClip	ZombieRoar5Clip;
	
	public	AudioClip	BuyClickClip;
	public	AudioClip	ExplClip;
	public	AudioClip	BoxClip;
	public	AudioClip	BeepClip;
	public	AudioClip	DoorClip;
	public	AudioClip	GunClip;
	public	AudioClip	WheelsClip;
	public	AudioClip	SignClip;
	public	AudioClip	CrowClip;
	public	AudioClip	CrushBusClip;
	public	AudioClip	FinishClip;
	public	AudioClip	WaterClip;
	public	AudioClip	WoodBridgeClip;
	public	AudioClip	WoodDoorClip;
	
	
	
	
	void Start ()
	{
		// Keeps the whole object, and therefore every source added below, alive across scene
		// loads.
		DontDestroyOnLoad(gameObject);
		
		// udar plays at 0.7 volume.
		udar = gameObject.AddComponent<AudioSource>(); 
		udar.loop = false;
		udar.playOnAwake = false;				
		udar.volume = 0.7f;
		udar.clip = udarClip;
		
		// With playOnAwake off, no source makes a sound until another script calls Play on it.
		ZombieRoar[0] = gameObject.AddComponent<AudioSource>(); 
		ZombieRoar[0].loop = false;
		ZombieRoar[0].volume = 1f;
		ZombieRoar[0].playOnAwake = false;				
		ZombieRoar[0].clip = ZombieRoar1Clip;
		
		ZombieRoar[1] = gameObject.AddComponent<AudioSource>(); 
		ZombieRoar[1].loop = false;
		ZombieRoar[1].volume = 1f;
		ZombieRoar[1].playOnAwake = false;							
		ZombieRoar[1].clip = ZombieRoar2Clip;
		
		ZombieRoar[2] = gameObject.AddComponent<AudioSource>(); 
		ZombieRoar[2].loop = false;
		ZombieRoar[2].volume = 1f;
		ZombieRoar[2].playOnAwake = false;				
		ZombieRoar[2].clip = ZombieRoar3Clip;
		
		ZombieRoar[3] = gameObject.AddComponent<AudioSource>(); 
		ZombieRoar[3].loop = false;
		ZombieRoar[3].volume = 1f;
		ZombieRoar[3].playOnAwake = false;							
		ZombieRoar[3].clip = ZombieRoar4Clip;
		
		ZombieRoar[4] = gameObject.AddComponent<AudioSource>(); 
		ZombieRoar[4].loop = false;
		ZombieRoar[4].volume = 1f;
		ZombieRoar[4].playOnAwake = false;				
		ZombieRoar[4].clip = ZombieRoar5Clip;
		
		BuyClick = gameObject.AddComponent<AudioSource>(); 
		BuyClick.loop = false;
		BuyClick.volume = 1f;
		BuyClick.playOnAwake = false;							
		BuyClick.clip = BuyClickClip;
		
		Expl = gameObject.AddComponent<AudioSource>(); 
		Expl.loop = false;
		Expl.volume = 1f;
		Expl.playOnAwake = false;				
		Expl.clip = ExplClip;
		
		Box = gameObject.AddComponent<AudioSource>(); 
		Box.loop = false;
		Box.volume = 1f;
		Box.playOnAwake = false;				
		Box.clip = BoxClip;
		
		Beep = gameObject.AddComponent<AudioSource>(); 
		Beep.loop = false;
		Beep.volume = 1f;
		Beep.playOnAwake = false;				
		Beep.clip = BeepClip;
		
		Door = gameObject.AddComponent<AudioSource>(); 
		Door.loop = false;
		Door.volume = 1f;
		Door.playOnAwake = false;				
		Door.clip = DoorClip;
		
		// Gun is set quieter, at 0.7, than the other effects, which use 1.
		Gun = gameObject.AddComponent<AudioSource>(); 
		Gun.loop = false;
		Gun.volume = 0.7f;
		Gun.playOnAwake = false;				
		Gun.clip = GunClip;
		
		Wheels = gameObject.AddComponent<AudioSource>(); 
		Wheels.loop = false;
		Wheels.volume = 1f;
		Wheels.playOnAwake = false;				
		Wheels.clip = WheelsClip;
		
		Sign = gameObject.AddComponent<AudioSource>(); 
		Sign.loop = false;
		Sign.volume = 1f;
		Sign.playOnAwake = false;				
		Sign.clip = SignClip;
		
		Crow = gameObject.AddComponent<AudioSource>(); 
		Crow.loop = false;
		Crow.volume = 1f;
		Crow.playOnAwake = false;				
		Crow.clip = CrowClip;
		
		CrushBus = gameObject.AddComponent<AudioSource>(); 
		CrushBus.loop = false;
		CrushBus.volume = 1f;
		CrushBus.playOnAwake = false;				
		CrushBus.clip = CrushBusClip;
		
		Finish = gameObject.AddComponent<AudioSource>(); 
		Finish.loop = false;
		Finish.volume = 1f;
		Finish.playOnAwake = false;				
		Finish.clip = FinishClip;
		
		Water = gameObject.AddComponent<AudioSource>(); 
		Water.loop = false;
		Water.volume = 1f;
		Water.playOnAwake = false;				
		Water.clip = WaterClip;
		
		WoodBridge = gameObject.AddComponent<AudioSource>(); 
		WoodBridge.loop = false;
		WoodBridge.volume = 1f;
		WoodBridge.playOnAwake = false;				
		WoodBridge.clip = WoodBridgeClip;
		
		WoodDoor = gameObject.AddComponent<AudioSource>(); 
		WoodDoor.loop = false;
		WoodDoor.volume = 1f;
		WoodDoor.playOnAwake = false;				
		WoodDoor.clip = WoodDoorClip;
		
		// Both music sources loop at 0.7 volume; RaceMusic is left stopped for other code to
		// start.
		MenuMusic = gameObject.AddComponent<AudioSource>(); 
		MenuMusic.loop = true;
		MenuMusic.volume = 0.7f;
		MenuMusic.playOnAwake = false;
		// Resources.Load returns null for a missing asset, and the as cast gives null for a
		// non-clip, so either case leaves the source without a clip.
		MenuMusic.clip = (Resources.Load ("zombis4(garage)_loop") as AudioClip);
		
		RaceMusic = gameObject.AddComponent<AudioSource>(); 
		RaceMusic.loop = true;
		RaceMusic.volume = 0.7f;
		RaceMusic.playOnAwake = false;
		RaceMusic.clip = (Resources.Load ("zombis4(race)_wav") as AudioClip);
		
		// Menu music starts only if music is enabled at the moment Start runs.
		if(Menu.isMusic)
		{
			MenuMusic.Play();
		}
		
	}
}
