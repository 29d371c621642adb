/*
 * Switches the stadium's look by index, setting the skybox, the wall and audience textures, and
 * one or two lens-flare lights. stadiumLight toggles those flares on or off.
 */
using UnityEngine;

public class Cstadium : MonoBehaviour {
	public Transform sideWall;
	public Transform frontWall;
	public Transform audi;
	public Transform board;
	public Texture[] sideWall_Texture;
	public Texture[] frontWall_Texture;
	public Texture[] audi_Texture;
	public Material[] skyMat;
	public Transform lens_1;
	public Transform lens_2;
	public Transform lens_pf;
	// Use this for initialization
	void Start () {
	
	}
	
	public void stadiumLight(bool res){
		if(res == true){
			lens_1.gameObject.SetActive(true);
			// lens_2 can be null, because changeStadium destroys it for stadiums 0 and 1.
			if(lens_2 != null){
				lens_2.gameObject.SetActive(true);
			}
		}else{
			lens_1.gameObject.SetActive(false);
			if(lens_2 != null){
				lens_2.gameObject.SetActive(false);
			}
		}
	}
	
	
	public void changeStadium(int num){
		// num indexes skyMat and the three texture arrays, so each needs an entry for it; the
		// flare setup only covers 0 to 2.
		RenderSettings.skybox = skyMat[num];
		if(num == 0){
			if(lens_2 != null){
				Destroy(lens_2.gameObject);
			}
			RenderSettings.fog = false;
			lens_1.position = new Vector3(-86, 75, -240);
			LensFlare lz = lens_1.GetComponent<LensFlare>();
			lz.brightness = 0.55f;
		}else if(num == 1){
			if(lens_2 != null){
				Destroy(lens_2.gameObject);
			}
			RenderSettings.fog = false;
			lens_1.position = new Vector3(-86, 75, -240);
			LensFlare lz = lens_1.GetComponent<LensFlare>();
			lz.brightness = 0.5f;
		}else if(num == 2){
			RenderSettings.fog = false;
			lens_1.position = new Vector3(-112, 80, -197);
			LensFlare lz = lens_1.GetComponent<LensFlare>();
			lz.brightness = 0.8f;
			if(lens_2 == null){
				// Stadium 2 uses two flares. The second is created from lens_pf on first use and
				// reused afterwards.
				lens_2 = Instantiate(lens_pf) as Transform;
			}else{
				lens_2.gameObject.SetActive(true);
			}
			lens_2.position = new Vector3(103, 80, -197);
			lens_1.gameObject.SetActive(true);
		}
		// sharedMaterial changes the material that every renderer using it shares, not a
		// per-object copy.
		sideWall.renderer.sharedMaterial.mainTexture = sideWall_Texture[num];
		frontWall.renderer.sharedMaterial.mainTexture = frontWall_Texture[num];
		audi.renderer.sharedMaterial.mainTexture = audi_Texture[num];
	}
	
}
