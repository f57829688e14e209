/*
 * Sets graphics options from hardware limits and stored user choices. Start caches the shader
 * level and runs two coroutines. PerformanceTweaks turns HDR, antialiasing and shadows off at
 * shader level 20 or below, and otherwise follows the StartGame flags; it also turns depth of
 * field off on devices whose name contains "ATI". QualityTweaks waits half a second, then sets
 * Unity's quality level and the camera's far clip plane. TerrainTweaks applies a terrain preset
 * for each level, and AutoChooseQualityLevel estimates fill rate to pick a level from 0 to 5.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PerformanceInGame : MonoBehaviour
{
	public Light dayLight;
	public Light nightLight;
	/// <summary>
	/// Unity reports 20 for Shader Model 2.0, so this value or lower is treated as low-end
	/// throughout PerformanceTweaks.
	/// </summary>
	public int shaderLevel;

	public void Start()
	{
		shaderLevel = SystemInfo.graphicsShaderLevel;
		
		StartCoroutine(PerformanceTweaks());
		StartCoroutine(QualityTweaks(StartGame._game_level));
	}

	public IEnumerator PerformanceTweaks()
	{
		// If the inner camera is not yet set, the coroutine waits half a second once, then goes on
		// to use it.
		if(Simulation._camera_inner == null)
			yield return new WaitForSeconds(0.5f);

		if(shaderLevel <= 20)
		{
			Simulation._camera_inner.camera.hdr = false;
		}

		// AntiAliasing
		AntialiasingAsPostEffect antialiasing = Simulation._camera_inner.GetComponent("AntialiasingAsPostEffect") as AntialiasingAsPostEffect;
		// The component is looked up by its name string; the as cast gives null when it is absent,
		// and the whole block is then skipped.
		if(antialiasing != null)
		{
			if(shaderLevel <= 20)
			{
				antialiasing.enabled = false;
			}
			else if(StartGame._game_AA)
			{
				antialiasing.enabled = true;
			}
			else
			{
				antialiasing.enabled = false;
			}
		}

		//Shadows
		if(shaderLevel <= 20)
		{
			dayLight.shadows = LightShadows.None;
			nightLight.shadows = LightShadows.None;
		}
		else if(StartGame._game_shadows)
		{
			dayLight.shadows = LightShadows.Hard;
			nightLight.shadows = LightShadows.Hard;
		}
		else
		{
			dayLight.shadows = LightShadows.None;
			nightLight.shadows = LightShadows.None;
		}

		//Depth of Field
		DepthOfField dof = Simulation._camera_inner.GetComponent("DepthOfField") as DepthOfField;
		if(dof != null)
		{
			// On ATI cards, effects are not working properly (at the moment 9 March 2012)
			if(SystemInfo.graphicsDeviceName.IndexOf("ATI") != -1)
			{
				dof.enabled = false;
			}
			else if(StartGame._game_DOF)
			{
				dof.enabled = true;
			}
			else
			{
				dof.enabled = false;
			}
		}
	}

	public IEnumerator QualityTweaks(int level)
	{
		yield return new WaitForSeconds(0.5f);

		// Levels 0 and 1 pass false for applying expensive changes, while levels 2 and up pass
		// true. Levels 1 and 2 set the far clip on Camera.main, the others on
		// Simulation._camera_inner. A negative level matches no branch and changes nothing.
		if(level == 0)
		{
			QualitySettings.SetQualityLevel(0, false);
			
			Simulation._camera_inner.farClipPlane = 1000;
		}
		else if(level == 1)
		{
			QualitySettings.SetQualityLevel(1, false);
			
			Camera.main.farClipPlane = 1000;
		}
		else if(level == 2)
		{
			QualitySettings.SetQualityLevel(2, true);
			
			Camera.main.farClipPlane = 1000;
		}
		else if(level == 3)
		{
			QualitySettings.SetQualityLevel(3, true);
			
			Simulation._camera_inner.farClipPlane = 1100;
		}
		else if(level == 4)
		{
			QualitySettings.SetQualityLevel(4, true);

			Simulation._camera_inner.farClipPlane = 1100;
		}
		else if(level >= 5)
		{
			QualitySettings.SetQualityLevel(5, true);
			
			Simulation._camera_inner.farClipPlane = 1100;
		}
	}
	
	/// <summary>
	/// Applies one terrain and tree preset per level, with 5 and above sharing one preset. Level -1
	/// is a separate fallback that turns off terrain shadows, and other negative levels change
	/// nothing.
	/// </summary>
	public IEnumerator TerrainTweaks(Terrain m_Terrain, int level)
	{
		// The (int) casts truncate 0.5 and 0.3 to 0, so heightmapMaximumLOD ends up 0 for every
		// level.
		float val1 = 0.5f;
		float val2 = 0.3f;
		yield return new WaitForSeconds(0.5f);

		if(level == 0)
		{
			//Terrain
			m_Terrain.heightmapPixelError = 35;
			m_Terrain.basemapDistance = 200;
			m_Terrain.detailObjectDistance = 50;
			m_Terrain.detailObjectDensity = 0.5f;
			//Trees
			m_Terrain.treeDistance = 600;
			m_Terrain.treeBillboardDistance = 20;
			m_Terrain.treeCrossFadeLength = 10;
			m_Terrain.heightmapMaximumLOD = (int)val1;
			m_Terrain.treeMaximumFullLODCount = 20;
			m_Terrain.castShadows = true;
		}
		else if(level == 1)
		{
			//Terrain
			m_Terrain.heightmapPixelError = 35;
			m_Terrain.basemapDistance = 400;
			m_Terrain.detailObjectDistance = 50;
			m_Terrain.detailObjectDensity = 0.5f;
			//Trees
			m_Terrain.treeDistance = 600;
			m_Terrain.treeBillboardDistance = 30;
			m_Terrain.treeCrossFadeLength = 15;
			m_Terrain.heightmapMaximumLOD = (int)val1;
			m_Terrain.treeMaximumFullLODCount = 25;
			m_Terrain.castShadows = true;
		}
		else if(level == 2)
		{
			//Terrain
			m_Terrain.heightmapPixelError = 35;
			m_Terrain.basemapDistance = 600;
			m_Terrain.detailObjectDistance = 75;
			m_Terrain.detailObjectDensity = 0.5f;
			//Trees
			m_Terrain.treeDistance = 700;
			m_Terrain.treeBillboardDistance = 30;
			m_Terrain.treeCrossFadeLength = 15;
			m_Terrain.heightmapMaximumLOD = (int)val2;
			m_Terrain.treeMaximumFullLODCount = 50;
			m_Terrain.castShadows = true;
		}
		else if(level == 3)
		{
			//Terrain
			m_Terrain.heightmapPixelError = 25;
			m_Terrain.basemapDistance = 800;
			m_Terrain.detailObjectDistance = 100;
			m_Terrain.detailObjectDensity = 0.6f;
			//Trees
			m_Terrain.treeDistance = 900;
			m_Terrain.treeBillboardDistance = 50;
			m_Terrain.treeCrossFadeLength = 15;
			m_Terrain.heightmapMaximumLOD = (int)val2;
			m_Terrain.treeMaximumFullLODCount = 100;
			m_Terrain.castShadows = true;
		}
		else if(level == 4)
		{
			//Terrain
			m_Terrain.heightmapPixelError = 25;
			m_Terrain.basemapDistance = 900;
			m_Terrain.detailObjectDistance = 120;
			m_Terrain.detailObjectDensity = 0.65f;
			//Trees
			m_Terrain.treeDistance = 1000;
			m_Terrain.treeBillboardDistance = 60;
			m_Terrain.treeCrossFadeLength = 15;
			m_Terrain.heightmapMaximumLOD = 0;
			m_Terrain.treeMaximumFullLODCount = 140;
			m_Terrain.castShadows = true;
		}
		else if(level >= 5)
		{
			//Terrain
			m_Terrain.heightmapPixelError = 20;
			m_Terrain.basemapDistance = 1200;
			m_Terrain.detailObjectDistance = 150;
			m_Terrain.detailObjectDensity = 0.8f;
			//Trees
			m_Terrain.treeDistance = 1200;
			m_Terrain.treeBillboardDistance = 60;
			m_Terrain.treeCrossFadeLength = 20;
			m_Terrain.heightmapMaximumLOD = 0;
			m_Terrain.treeMaximumFullLODCount = 220;
			m_Terrain.castShadows = true;
		}
		else if(level == -1)
		{
			// If for some reason check not working
			//Terrain
			m_Terrain.heightmapPixelError = 30;
			m_Terrain.basemapDistance = 400;
			m_Terrain.detailObjectDistance = 200;
			m_Terrain.detailObjectDensity = 0.7f;
			//Trees
			m_Terrain.treeDistance = 200;
			m_Terrain.treeBillboardDistance = 50;
			m_Terrain.treeCrossFadeLength = 10;
			m_Terrain.heightmapMaximumLOD = 0;
			m_Terrain.treeMaximumFullLODCount = 50;
			//Lights
			m_Terrain.castShadows = false;
		}
	}

	/// <summary>
	/// Returns a quality level from 0 to 5, sized to the screen resolution and the measured or
	/// estimated fill rate.
	/// </summary>
	public int AutoChooseQualityLevel()
	{
		int shaderLevel = SystemInfo.graphicsShaderLevel;
		int fillRate = SystemInfo.graphicsPixelFillrate;
		int memorySizeMB = SystemInfo.graphicsMemorySize;
		int processorCount = SystemInfo.processorCount;
    
		int q;
    
		// If for some reason we didn't manage to fetch fill rate, create something
		// similar to it from shader level and VRAM size.
		if (fillRate < 0)
		{
			// Example: shaderLevel 30, processorCount 4 and 1024 MB memory give 3000 × 2 × 2 = 12000.
			if (shaderLevel < 10)
				fillRate = 1000;
			else if (shaderLevel < 20)
				fillRate = 1300;
			else if (shaderLevel < 30)
				fillRate = 2000;
			else
				fillRate = 3000;
        
			// Processor count scales the estimate: 6 or more cores triples it, 3 to 5 cores double
			// it, and fewer leave it unchanged.
			if(processorCount >= 6)
				fillRate *= 3;
			else if(processorCount >= 3)
				fillRate *= 2;
        
			// Video memory of 512 MB or more doubles the estimate, 128 MB or less halves it, and
			// sizes in between leave it unchanged.
			if (memorySizeMB >= 512)
				fillRate *= 2;
			else if (memorySizeMB <= 128)
				fillRate /= 2;
		}
    
		// To avoid pixel-bound behaviour, we effectively do "equivalent 256x256 with trilinear"
		// calculations (65536 pixels should be "free").
		int screenPixels = Screen.width * Screen.height;
		// For example, 1920×1080 gives 2073600 pixels × 3e-5 ≈ 62.2.
		float fillNeeded = screenPixels * 3.0e-5f;
    
		// We assume "each light takes a lot of fillrate" (3e-5 per light)
		float[] QualityStepsRequirement = { 5.0f, 30.0f, 80.0f, 130.0f, 200.0f, 320.0f };
    
		// Then calculate until which quality step we have required pixel fillrate
		for(q = 0; q < 5 && fillRate > fillNeeded * QualityStepsRequirement[q+1]; ++q);
        
		{
			// The summary is kept in StartGame._user_settings as well as logged.
			StartGame._user_settings = string.Format("res:{0}x{1}. Fillrate need:{2} has:{3}, SM:{4} ==> {5} level", Screen.width, Screen.height, fillNeeded, fillRate, shaderLevel, q);
			Debug.Log("@@ " + StartGame._user_settings);
		}
    
		// set quality level depending on our calculations:
		return q;
	}

}
