/*
 * Switches between a main, an orbit and a cutscene camera by keeping one GameObject active, and
 * passes mode and target car to the RCC camera. Start shows the main view, caches the three Camera
 * components and sets their far clip distance from the quality level. ChangeCameraViewAmount needs
 * those cached components, so it only works once Start has run. ShowCutscene stores the mission
 * index so that EndCutscene skips the same mission's cutscene.
 */
using UnityEngine;
using System.Collections;

public class CameraManager : Singleton<CameraManager>
{
	public RCC_Camera _rcc_camera;
	public GameObject _mainCamera;
	public GameObject _orbitCamera;
	public GameObject _cutsceneCamera;

	private Camera _camMain;
	private Camera _camCutScene;
	private Camera _camOrbit;

	private int _MissionIndex;

	void Start()
	{
		//Set camera start positions
		_mainCamera.SetActive(true);
		_orbitCamera.SetActive(false);
		_cutsceneCamera.SetActive(false);

		//Get all 3 camera components
		_camMain = _mainCamera.GetComponent<Camera>();
		_camCutScene = _cutsceneCamera.GetComponent<Camera>();
		_camOrbit = _orbitCamera.GetComponent<Camera>();

		ChangeCameraViewAmount();
	}

	//Change camera type coroutine
	public IEnumerator ChangeCameraCO(float timeForChange, RCC_Camera.CameraMode _cameraMode)
	{
		_mainCamera.SetActive(true);
		// The main camera is switched on at once, but the RCC mode changes only after the delay; a
		// timeForChange of 0.5 waits half a second.
		yield return new WaitForSeconds(timeForChange);
		_rcc_camera.ChangeCamera(_cameraMode);
	}

	//Change camera type
	public void ChangeCamera(float timeForChange, RCC_Camera.CameraMode _cameraMode)
	{
		// Views are reset to main only when the orbit view is showing; otherwise the cutscene
		// camera keeps its state.
		if (_orbitCamera.activeInHierarchy)
		{
			_mainCamera.SetActive(true);
			_orbitCamera.SetActive(false);
			_cutsceneCamera.SetActive(false);
		}
		StartCoroutine(ChangeCameraCO(timeForChange, _cameraMode));
	}

	//Change view to orbit
	public void OrbitCamera()
	{
		_mainCamera.SetActive(false);
		_cutsceneCamera.SetActive(false);
		_orbitCamera.SetActive(true);
	}

	//Set player car for the camera
	public void SetPlayerCar(GameObject _car)
	{
		_rcc_camera.SetPlayerCar(_car);
	}

	//End cutscene
	public void EndCutscene()
	{
		_mainCamera.SetActive(true);
		_orbitCamera.SetActive(false);
		_cutsceneCamera.SetActive(false);
		// Uses the index stored by the last ShowCutscene call.
		GameManager.instance.missionArray[_MissionIndex].GetComponent<Mission>().CutSceneObject.Skip();
	}

	//Show cutscene
	public void ShowCutscene(int _missionIndex)
	{
		_MissionIndex = _missionIndex;
		_mainCamera.SetActive(false);
		_orbitCamera.SetActive(false);
		_cutsceneCamera.SetActive(true);
		GameManager.instance.missionArray[_MissionIndex].GetComponent<Mission>().CutSceneObject.Play();
	}

	//Change the view amount of all 3 cameras
	public void ChangeCameraViewAmount()
	{
		// Quality levels 0 to 3 give far planes of 100, 200, 250 and 300; any other level keeps
		// the current far planes.
		switch (QualitySettings.GetQualityLevel())
		{
			case 0:
				ClippingPlanes(100);
				break;
			case 1:
				ClippingPlanes(200);
				break;
			case 2:
				ClippingPlanes(250);
				break;
			case 3:
				ClippingPlanes(300);
				break;
			default:
				break;
		}
	}

	//Change clipping planes value 
	private void ClippingPlanes(int _value)
	{
		_camOrbit.farClipPlane = _value;
		_camMain.farClipPlane = _value;
		_camCutScene.farClipPlane = _value;
	}
}
