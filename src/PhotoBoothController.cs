/*
 * Runs a photo mode around the player. EnterBooth calls GameController's PauseWithoutTime and
 * swaps the main canvas and camera for a booth canvas and an orbital camera aimed at the player,
 * then starts in orbital mode. Tripod mode drops the tripod in front of the player. While in the
 * booth, a left-mouse drag on it raycasts onto ground and keeps it facing the player. PlaceBtn
 * then switches to the tripod's own camera. TakePic renders whichever camera is current into a
 * 400x400 texture, shows it as a sprite and writes it to the gallery store. EnterBooth must run
 * before the mode methods and LeaveBooth, since it fetches the TripodController they use.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;

public class PhotoBoothController : MonoBehaviour
{
	public static PhotoBoothController I;
	public Canvas mainCanvas;
	public Canvas boothCanvas;
	public Camera orbitalCamera;
	public Camera mainCam;
	public GameObject tripod;
	public Button placeBtn;
	public Image camFocus;
	public GameObject orbitModBtn;
	public GameObject tripodModBtn;
	public GameObject picsPanel;
    public Image picData;

	/// <summary>
	/// Fetched from tripod in EnterBooth. EnableOrbitalMode, PlaceBtn and LeaveBooth all
	/// dereference it, so they need EnterBooth to have run first.
	/// </summary>
	private TripodController _tc;
	public LayerMask groundMask;
	/// <summary>
	/// The camera TakeScreenShot renders from: the orbital camera after EnableOrbitalMode, the
	/// tripod camera after PlaceBtn.
	/// </summary>
	private Camera _currentCam;
	private GameObject _mainCam;
	private GE_OrbitCamera _ocam;
	private bool _inBooth;
	/// <summary>
	/// Set by a mouse press whose ray hits a TripodController and cleared on any release; while
	/// set, holding the button drags the tripod.
	/// </summary>
	private bool _hitTarget;
	private Texture2D _screenShot;

	private void PauseGame()
	{
		GameController.Instance.PauseWithoutTime();
	}

	private void ResumeGame()
	{
		GameController.Instance.ResumeWithourTime();
	}

	/// <summary>
	/// Enters the booth.
	/// </summary>
	public void EnterBooth()
	{
		_inBooth = true;
		_tc = tripod.GetComponent<TripodController>();

		PauseGame();
		mainCanvas.gameObject.SetActive(false);
		boothCanvas.gameObject.SetActive(true);
		mainCam.gameObject.SetActive(false);
		orbitalCamera.gameObject.SetActive(true);
		_ocam = orbitalCamera.GetComponent<GE_OrbitCamera>();
		_ocam.m_Target = RpgPlayerController.Instance.transform;
		orbitModBtn.SetActive(true);
		tripodModBtn.SetActive(false);

		// Must come after _tc is assigned above, because EnableOrbitalMode uses it.
		EnableOrbitalMode();
	}

	public void LeaveBooth()
	{
		_inBooth = false;
		ResumeGame();

        mainCanvas.gameObject.SetActive(true);
        boothCanvas.gameObject.SetActive(false);
		mainCam.gameObject.SetActive(true);
		orbitalCamera.gameObject.SetActive(false);

        tripod.SetActive(false);
        // Resets the tripod to body shown and camera off, so the next visit starts in the same
        // state.
        _tc.tripodCam.gameObject.SetActive(false);
        _tc.tripodBody.SetActive(true);
        tripod.GetComponent<Collider>().enabled = true;
	}

	public void EnableTripodMode()
	{
		placeBtn.gameObject.SetActive(true);
		var tr = RpgPlayerController.Instance.transform;
		var pos = tr.position;
		// With the 1.5 offset, a player at (0,0,0) facing +z puts the tripod at (0,0,1.5).
		pos += tr.forward * PLACE_FORWARD_OFFSET;
		tripod.SetActive(true);
		tripod.transform.position = pos;
		camFocus.gameObject.SetActive(false);

		tripod.GetComponent<Collider>().enabled = true;
	}

	const float PLACE_FORWARD_OFFSET = 1.5f;

	public void EnableOrbitalMode()
	{
		tripod.SetActive(false);
		placeBtn.gameObject.SetActive(false);
		camFocus.gameObject.SetActive(true);
		_tc.tripodCam.gameObject.SetActive(false);
		_tc.tripodBody.SetActive(true);

		orbitalCamera.gameObject.SetActive(true);
		_currentCam = orbitalCamera;
	}

	public void PlaceBtn()
	{
		orbitalCamera.gameObject.SetActive(false);
		_tc.tripodCam.gameObject.SetActive(true);
		_tc.tripodBody.SetActive(false);

		_currentCam = _tc.tripodCam;
		// With the collider off, HitTripod's raycast no longer finds the placed tripod, so it
		// can't be dragged while its camera is in use.
		tripod.GetComponent<Collider>().enabled = false;
		placeBtn.gameObject.SetActive(false);
		camFocus.gameObject.SetActive(true);
	}

	void Update()
	{
		if (!_inBooth) return;

		if (Input.GetMouseButtonDown(0))
		{
			var tc = HitTripod();
			if (tc != null)
			{
				_hitTarget = true;
				// The orbit camera component is off for the whole drag and turned back on by any
				// mouse release.
				_ocam.enabled = false;
			}
		}

		if (Input.GetMouseButton(0) && _hitTarget)
		{
			var terrainPos = Vector3.zero;
			if (HitTerrain(ref terrainPos))
			{
				tripod.transform.position = terrainPos;

				var toTarget = RpgPlayerController.Instance.transform.position - tripod.transform.position;
				// Zeroing y keeps the facing direction horizontal, so the tripod only turns about
				// the vertical axis and stays upright.
				toTarget.y = 0;
				tripod.transform.forward = toTarget;
			}
		}

		if (Input.GetMouseButtonUp(0))
		{
			_hitTarget = false;
			_ocam.enabled = true;
		}
	}

	public void TakePic()
	{
		picsPanel.SetActive(true);
		StartCoroutine(TakeScreenShot());
	}

	IEnumerator TakeScreenShot()
	{

		// Reading pixels is deferred until the frame has finished rendering.
		yield return new WaitForEndOfFrame();

		RenderTexture rt = new RenderTexture(400, 400, 24);
		_currentCam.targetTexture = rt;
		_screenShot = new Texture2D(400, 400, TextureFormat.RGB24, false);
		_currentCam.Render();
		// ReadPixels copies from the active render texture, so rt must be made active before it.
		RenderTexture.active = rt;
		_screenShot.ReadPixels(new Rect(0, 0, 400, 400), 0, 0);
		_screenShot.Apply();
		// The camera and the active target are detached before rt is destroyed, so neither is left
		// pointing at it.
		_currentCam.targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt);

        // The pivot (0,0) is the sprite's bottom-left corner.
        Sprite tempSprite = Sprite.Create(_screenShot, new Rect(0, 0, 400, 400), new Vector2(0, 0));

        picData.sprite = tempSprite; 

        // Kept in the gallery store: the image file, then its id.
        int picId = PhotoBoothDb.NewPicId++;
        // The path is built from the id just taken, and AddPicId runs only after the write
        // returns.
        File.WriteAllBytes(PhotoBoothDb.GetPathForId(picId), _screenShot.EncodeToJPG());
        PhotoBoothDb.AddPicId(picId);
	}

	private TripodController HitTripod()
	{
		// Only the first collider along the ray counts; the result is non-null only when that
		// object itself has a TripodController.
		var ray = orbitalCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
		{
			return hit.transform.GetComponent<TripodController>();
		}

		return null;
	}

	private bool HitTerrain(ref Vector3 terrainPos)
	{
		var ray = orbitalCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		// Only layers in groundMask within 200 units are hit, so the tripod itself or other
		// objects can't become the drop point.
		if (Physics.Raycast(ray, out hit, 200f, (int)groundMask))
		{
			terrainPos = hit.point;
			return true;
		}

		return false;
	}
}
