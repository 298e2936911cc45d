/*
 * Lets the user paint onto one of five per-slot texture pairs: a paint texture and a mask texture
 * at half its width and height. The pointer is raycast against layer 8, the hit's UV is turned
 * into a pixel position, and a brush stamp is blended into the working pixel arrays arrayFarbe and
 * arrayFarbeMaskaSljokice. Each edit path writes those arrays back with SetPixels32 and Apply.
 * Start creates the slots, and SetNokatZaFrabanje makes one active and resets its undo history.
 * LateUpdate runs each stroke as press, drag and release, and rebuilds the stamp arrayCetkice
 * whenever a brush setter has raised promenjeniParametri.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class Farbanje : MonoBehaviour {
	static public bool isInFarbanjeMode = true;

	


	/// <summary>
	/// teksturaFarbe and teksturaFarbeMaskaSljokice are the active target pair; the two Clear
	/// textures are copies of the inspector textures taken in Start, and Clear and ResetTexture
	/// restore from them.
	/// </summary>
	public Texture2D teksturaCetkice, teksturaFarbe, teksturaFarbeClear, teksturaFarbeMaskaSljokice, teksturaFarbeClearMaskaSljokice;
	/// <summary>
	/// Snapshots with the newest last; the last entry always equals the current image, which is how
	/// UndoAction steps back. PushToUndo caps each list at maxUndo and always pushes to both lists
	/// together.
	/// </summary>
	public List<Texture2D> listUndo = new List<Texture2D>();
	public List<Texture2D> listUndoMaskaSljokice = new List<Texture2D>();
	int maxUndo = 5;
	
	public bool parametarskaCetkica;
	/// <summary>
	/// Maps a stamp pixel's distance from the centre, divided by the radius, to an alpha factor; at
	/// 0.5 it gives 0.8, so with intenzitetAlfe 255 that pixel gets alpha 204.
	/// </summary>
	public AnimationCurve fallofKriva = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, .8f), new Keyframe(1, 0));
	public bool sprejCetkica;
	public AnimationCurve fallofKrivaSprej = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.36f, .28f), new Keyframe(1, 0));
	public bool promenjeniParametri;
	bool isDrawSomething, isRemoveSomething;
	public Camera kamera;
	Vector3 prethodnaPozicija = new Vector3 (0, 0, 0);
	Vector3 lastDirection = new Vector3 (0, 0, 0);
	public byte intenzitetAlfe;
	/// <summary>
	/// Live brush radius in texture pixels, giving a stamp 2 * r + 1 wide; for the parametric brush
	/// it changes during a stroke, while poludimenzijaMax keeps the full size it grows back to.
	/// </summary>
	public int poludimenzija;
	int poludimenzijaMax;
	/// <summary>
	/// Pixel steps by which the parametric radius shrinks near a stroke's end and grows near its
	/// start.
	/// </summary>
	int suzenjeNaKraju = 1;
	int suzenjeNaPocetku = 1;

	Point dimenzijeFarbe;
	Point texPozicijaOld = new Point(0, 0);
	int indexPiksela;//index u farbi

	Point dimenzijeCetkice;
	int poluvisinaCetkice, polusirinaCetkice;
	/// <summary>
	/// Reach of the stamp from its centre in each direction, clipped per point so the stamp stays
	/// inside the paint texture; cetIndexCentra is the centre's index in arrayCetkice.
	/// </summary>
	int cetMaxDole, cetMaxGore, cetMaxLevo, cetMaxDesno, cetIndexCentra;


	/// <summary>
	/// Brush colour; paint pixels that already equal it exactly are not reblended.
	/// </summary>
	public Color32 bojaAlfe;
	float stdDev;
	Color32[] arrayFarbeMaskaSljokice, arrayFarbe, arrayCetkice;
	Color32 bojaFarbe, bojaCetkice, bojaNova;
	int alfa1, alfa2;
	RaycastHit pogodak;
	Renderer rendererPogodak;
	MeshCollider colliderPogodak;
	Point texPozicija;
	int brX, brY, brInd;
	int recAlfa;
	float lastDistance;
	int countFrame = 0;

	public Renderer rendererTrenutnogNokta;
	/// <summary>
	/// stikerX and stikerY pick the block copied from teksturaCetkice when isTackastaPecat is set;
	/// scaleTex is the downsampling step for textured stamps.
	/// </summary>
	public int stikerX, stikerY, scaleTex = 2;

	public bool teksturaSaBojenjem;
	/// <summary>
	/// "glitter" makes strokes raise mask alpha with black; any other value lowers mask alpha with
	/// white.
	/// </summary>
	public string lakType = "glitter";
	
	public bool isTackastaPecat; 
	
	public List<Texture2D> listTexture;
	public List<Texture2D> listTextureMaskaSljokice;
	public GameObject maskaScroll;
	MenuManager menuManager;
	
	
	
	

	
	void Awake() {
		
		Application.targetFrameRate = 60;
	}


	void Start () {
		
		listTexture = new List<Texture2D>();
		listTextureMaskaSljokice = new List<Texture2D>();
        // Each slot gets its own clone, so painting never changes the inspector asset or another
        // slot; Parser.getSakaObject is called with 1-based indices, hence i + 1.
        for (int i = 0; i < 5; ++i)
        {
            listTexture.Add((Texture2D)Instantiate(teksturaFarbe));
            listTextureMaskaSljokice.Add((Texture2D)Instantiate(teksturaFarbeMaskaSljokice));
            Parser.getSakaObject(i + 1).GetComponent<NokatBase>().SetTexCrtanje(listTexture[i]);
            Parser.getSakaObject(i + 1).GetComponent<NokatBase>().SetTexMaskaSljokice(listTextureMaskaSljokice[i]);
        }
        
		// Cloned while teksturaFarbe is still the unpainted inspector texture, before
		// SetNokatZaFrabanje(0) points it at slot 0.
		teksturaFarbeClear = (Texture2D)Instantiate (teksturaFarbe);
		teksturaFarbeClearMaskaSljokice = (Texture2D)Instantiate (teksturaFarbeMaskaSljokice);
		poludimenzijaMax = poludimenzija;

		SetNokatZaFrabanje(0);

        menuManager = GameObject.Find("UiCanvasMainMenu").GetComponent<MenuManager>();
	}

	/// <summary>
	/// Refills both lists with the textures the five objects hold now. The active pair and its
	/// arrays stay unchanged until SetNokatZaFrabanje is called.
	/// </summary>
	public void LoadTextureFromHand()
    {
		listTexture.Clear();
		listTextureMaskaSljokice.Clear();
		for (int i = 1; i <= 5; ++i)
        {
			GameObject curr;
			curr = Parser.getSakaObject(i);
			listTexture.Add(curr.GetComponent<NokatBase>().GetTexCrtanje());
			listTextureMaskaSljokice.Add(curr.GetComponent<NokatBase>().GetTexMaskaSljokice());
		}
    }
	
	/// <summary>
	/// Destroys every slot texture, then gives each object fresh clones of the blank copies.
	/// </summary>
	public void ResetTexture()
    {
		for (int i = 0; i < listTexture.Count; ++i)
        {
			Destroy(listTexture[i]);
        }
		listTexture.Clear();
		for (int i=0; i<listTextureMaskaSljokice.Count; ++i)
        {
			Destroy(listTextureMaskaSljokice[i]);
		}
		listTextureMaskaSljokice.Clear();
		for (int i = 0; i < 5; ++i)
		{
			listTexture.Add((Texture2D)Instantiate(teksturaFarbeClear));
			listTextureMaskaSljokice.Add((Texture2D)Instantiate(teksturaFarbeClearMaskaSljokice));
			Parser.getSakaObject(i + 1).GetComponent<NokatBase>().SetTexCrtanje(listTexture[i]);
			Parser.getSakaObject(i + 1).GetComponent<NokatBase>().SetTexMaskaSljokice(listTextureMaskaSljokice[i]);
		}
	}


	/// <summary>
	/// Makes slot index the paint target. The arrays are reloaded from its textures, the stamp is
	/// rebuilt, and the undo history is replaced by one snapshot of the current state, so undo
	/// cannot go back past this point. An index outside the lists throws.
	/// </summary>
	public void SetNokatZaFrabanje(int index)
    {
		teksturaFarbe = listTexture[index];
		teksturaFarbeMaskaSljokice= listTextureMaskaSljokice[index];
		arrayFarbe = null;
		arrayFarbeMaskaSljokice = null;
		UcitajFarbu();
		UcitajCetkicu();
		
		isRemoveSomething = false;
        for (int i = 0; i < listUndo.Count; ++i)
        {
            Destroy(listUndo[i]);
        }
		listUndo.Clear();
		for (int i = 0; i < listUndoMaskaSljokice.Count; ++i)
		{
			Destroy(listUndoMaskaSljokice[i]);
		}
		listUndoMaskaSljokice.Clear();
		PushToUndo();
		
		GameObject.Find("UiCanvasMainMenu").GetComponent<ApplicationScript>().HideUndoButton();
	}

	/// <summary>
	/// Replaces slot to with clones of slot from, and does nothing for out-of-range indices. Only
	/// the lists change: the textures already handed to objects and the active arrays stay as they
	/// are.
	/// </summary>
	public void CopyDizajn(int from, int to)
	{
		if (from < listTexture.Count&& from >=0 && to < listTexture.Count && to >= 0)
        {
			listTexture[to] = (Texture2D)Instantiate(listTexture[from]);
			listTextureMaskaSljokice[to] = (Texture2D)Instantiate(listTextureMaskaSljokice[from]);
		}
	}

	/// <summary>
	/// Resets the active pair to the blank copies, creating an RGB24 texture of the blank's size if
	/// one is missing. The undo history then restarts from this blank state.
	/// </summary>
	public void Clear()
	{
		arrayFarbe = null;
		arrayFarbe = teksturaFarbeClear.GetPixels32();

		if (teksturaFarbe == null)
		{
			teksturaFarbe = new Texture2D(teksturaFarbeClear.width, teksturaFarbeClear.height, TextureFormat.RGB24, false);
		}

		teksturaFarbe.SetPixels32(arrayFarbe);
		teksturaFarbe.Apply(false, false);
		
		arrayFarbeMaskaSljokice = null;
		arrayFarbeMaskaSljokice = teksturaFarbeClearMaskaSljokice.GetPixels32();

		if (teksturaFarbeMaskaSljokice == null)
		{
			teksturaFarbeMaskaSljokice = new Texture2D(teksturaFarbeClearMaskaSljokice.width, teksturaFarbeClearMaskaSljokice.height, TextureFormat.RGB24, false);
		}
		teksturaFarbeMaskaSljokice.SetPixels32(arrayFarbeMaskaSljokice);
		teksturaFarbeMaskaSljokice.Apply(false, false);
		


		isRemoveSomething = false;
        for (int i = 0; i < listUndo.Count; ++i)
        {
            Destroy(listUndo[i]);
        }
		listUndo.Clear();
		for (int i = 0; i < listUndoMaskaSljokice.Count; ++i)
		{
			Destroy(listUndoMaskaSljokice[i]);
		}
		listUndoMaskaSljokice.Clear();
		PushToUndo();
		GameObject.Find("UiCanvasMainMenu").GetComponent<ApplicationScript>().HideUndoButton();
	}
	

	/// <summary>
	/// Drops the last snapshot, which equals the current image, and applies the new last one.
	/// Example: [A, B, C] with C shown becomes [A, B] and shows B. With one entry nothing is
	/// dropped and that entry is applied again.
	/// </summary>
	public void UndoAction()
	{
		// First: Boje
		if (listUndo.Count > 0)
		{
			if (listUndo.Count > 1)
			{
				Destroy(listUndo[listUndo.Count - 1]);
				listUndo.RemoveAt(listUndo.Count - 1);
				if (listUndo.Count == 1)
					GameObject.Find("UiCanvasMainMenu").GetComponent<ApplicationScript>().HideUndoButton();
			}
			if (listUndo.Count > 0)
			{
				Texture2D imageUndo = listUndo[listUndo.Count - 1];
				arrayFarbe = null;
				arrayFarbe = imageUndo.GetPixels32();
				teksturaFarbe.SetPixels32(arrayFarbe);
				teksturaFarbe.Apply(false, false);
				
			}
		}
		// Second: Maska sljokice
		if (listUndoMaskaSljokice.Count > 0)
		{
			if (listUndoMaskaSljokice.Count > 1)
			{
				Destroy(listUndoMaskaSljokice[listUndoMaskaSljokice.Count - 1]);
				listUndoMaskaSljokice.RemoveAt(listUndoMaskaSljokice.Count - 1);
			}
			if (listUndoMaskaSljokice.Count > 0)
			{
				Texture2D imageUndo = listUndoMaskaSljokice[listUndoMaskaSljokice.Count - 1];
				arrayFarbeMaskaSljokice = null;
				arrayFarbeMaskaSljokice = imageUndo.GetPixels32();
				teksturaFarbeMaskaSljokice.SetPixels32(arrayFarbeMaskaSljokice);
				teksturaFarbeMaskaSljokice.Apply(false, false);
			}
		}
	}

	/// <summary>
	/// Snapshots both active textures; at maxUndo (5) entries the oldest is destroyed first, so
	/// neither list grows past 5.
	/// </summary>
	void PushToUndo()
	{
        Debug.Log("PushToUndo");
		if (listUndo.Count == maxUndo)
		{
			isRemoveSomething = true;
			Destroy(listUndo[0]);
			listUndo.RemoveAt(0);
		}
		Texture2D undoImage = (Texture2D)Instantiate(teksturaFarbe);
		listUndo.Add(undoImage);

		if (listUndoMaskaSljokice.Count == maxUndo)
		{
			Destroy(listUndoMaskaSljokice[0]);
			listUndoMaskaSljokice.RemoveAt(0);
		}
		undoImage = (Texture2D)Instantiate(teksturaFarbeMaskaSljokice);
		listUndoMaskaSljokice.Add(undoImage);
	}

	/// <summary>
	/// Stamp rebuilds happen before the gate, so brush changes apply even while input is ignored.
	/// After the gate, at most one branch runs per frame: press, release, drag past the distance
	/// threshold, or a held spray.
	/// </summary>
	void LateUpdate ()
	{
		if (promenjeniParametri == true)
		{
			UcitajCetkicu();
			promenjeniParametri = false;
		}

		if (!menuManager.IsCurrentMenuEdit() || AnimationSaka.isInMovenment || GameObject.Find("SceneCamera").GetComponent<AnimationSaka>().Target == 0 || !GlobalVariables.isFarbanjeMod || GlobalVariables.disableGUI)
			return;


		if (Input.GetMouseButtonDown(0))
		{

			GameObject.Find("UiCanvasMainMenu").GetComponent<ApplicationScript>().RemoveChoosenCategory();

            // Restarts the counter that paces radius changes in NamestiListuBojaZaTexturu.
            prored = 0;

			// A parametric stroke starts thin at radius 4 and grows back toward poludimenzijaMax
			// as points are drawn.
			if (parametarskaCetkica == true)
			{
				poludimenzija = 4;
				UcitajCetkicu();
			}


			isDrawSomething = false;

			prethodnaPozicija = Input.mousePosition;

			if (PronadjiTackuSudara(Input.mousePosition))
				texPozicijaOld = texPozicija;
            
			// Ovo dodajemo ako je dodir osetljiv, koji ce fora prvi stisak pretvoriti u tacku
			if (Vector2.Distance(prethodnaPozicija, Input.mousePosition) < Screen.width / 200)
			{
				if (PronadjiTackuSudara(Input.mousePosition))
				{
					if (!isDrawSomething)
					{
						// Ovo sme jedino da se izvrsava kada NIJE stisak
						if (parametarskaCetkica == true)
						{
							// A plain press restores the full radius, so a tap leaves a full-size
							// dot instead of the thin stroke start.
							poludimenzija = poludimenzijaMax;
							UcitajCetkicu();
						}
						
						// Stamping the same point five times builds up alpha, because each pass
						// adds the brush alpha to the pixel.
						Point[] arrayOfTachaka = new Point[5];
						for (int i = 0; i < 5; i++)
						{
							arrayOfTachaka[i] = texPozicija;
						}
						NamestiListuBojaZaTexturu(arrayOfTachaka, 5, false);
                        Debug.Log("arrayFarbeMaskaSljokice.count = " + arrayFarbeMaskaSljokice.Length);
						teksturaFarbeMaskaSljokice.SetPixels32(arrayFarbeMaskaSljokice);
						teksturaFarbeMaskaSljokice.Apply(false, false);
						rendererTrenutnogNokta.gameObject.GetComponent<NokatBase>().SetTexMaskaSljokice(teksturaFarbeMaskaSljokice);


						teksturaFarbe.SetPixels32(arrayFarbe);
						teksturaFarbe.Apply(false, false);
						rendererTrenutnogNokta.gameObject.GetComponent<NokatBase>().SetTexCrtanje(teksturaFarbe);
						
						isDrawSomething = true;
					}
				}
			}


		}
        else if (Input.GetMouseButtonUp(0))
		{
			// Ovde se zavrsava iscrtavanje ostatka nokta
			if (parametarskaCetkica == true)
			{
				// Tapers the end of a parametric stroke. It continues along the last drag
				// direction from the last drag position by up to 16 screen pixels, and steps back
				// one pixel at a time until a ray hits the mesh. It then draws the interpolated
				// points once with isEndOfLine set, which shrinks the radius.
				Ray2D ray = new Ray2D(prethodnaPozicija, lastDirection);
				lastDistance = Mathf.Clamp(lastDistance, 0, 16);
				suzenjeNaKraju = 4 - (int)lastDistance / 8;
				suzenjeNaKraju = 1;
				while(lastDistance > 0)
				{
					prethodnaPozicija = ray.GetPoint(lastDistance);
					if (PronadjiTackuSudara(prethodnaPozicija))
					{
						if (texPozicijaOld.x != texPozicija.x || texPozicijaOld.y != texPozicija.y)
						{
							Point[] arrayTacakaZaBojenje = NamestiListuTacakaZaFarbanje();
							int brPixela = arrayTacakaZaBojenje.Length;
							NamestiListuBojaZaTexturu(arrayTacakaZaBojenje, brPixela, true);

							teksturaFarbe.SetPixels32(arrayFarbe);
							teksturaFarbe.Apply(false, false);
							rendererTrenutnogNokta.gameObject.GetComponent<NokatBase>().SetTexCrtanje(teksturaFarbe);

							teksturaFarbeMaskaSljokice.SetPixels32(arrayFarbeMaskaSljokice);
							teksturaFarbeMaskaSljokice.Apply(false, false);
							rendererTrenutnogNokta.gameObject.GetComponent<NokatBase>().SetTexMaskaSljokice(teksturaFarbeMaskaSljokice);
						}
						
						lastDistance = 0;
					}
					else
					{
						lastDistance--;
					}
				}
			}

			// Clears the previous UV point so the next stroke's interpolation does not connect to
			// this one.
			texPozicijaOld = new Point(0, 0);
			// Only strokes that changed pixels get an undo snapshot and show the undo button.
			if (isDrawSomething)
			{
				PushToUndo();
				GameObject.Find("UiCanvasMainMenu").GetComponent<ApplicationScript>().ShowUndoButton();
				isDrawSomething = false;
			}
		}
        else if (Input.GetMouseButton(0) && Vector2.Distance(prethodnaPozicija, Input.mousePosition) > Screen.width / 200)
		{
			// Ovde ulazaki za ostatak nokta, kada se crta
			lastDirection = Input.mousePosition - prethodnaPozicija;
			float tempFloat = Vector2.Distance(prethodnaPozicija, Input.mousePosition);
			prethodnaPozicija = Input.mousePosition;//cuvanje pozicije miša za liniju

			if (PronadjiTackuSudara(Input.mousePosition))
			{
                // Nothing is drawn while the pointer stays on the same texture pixel.
                if (texPozicijaOld.x != texPozicija.x || texPozicijaOld.y != texPozicija.y)
				{
					//da koristi nove podatke prilikom crtanja poslednje nove linije				
					if (parametarskaCetkica || sprejCetkica)
					{
						float start = Time.realtimeSinceStartup;

						Point[] arrayTacakaZaBojenje = NamestiListuTacakaZaFarbanje();
						int brPixela = arrayTacakaZaBojenje.Length;
						start = Time.realtimeSinceStartup;

						NamestiListuBojaZaTexturu(arrayTacakaZaBojenje, brPixela, false);

						Debug.Log("2. Time: " + (start - Time.realtimeSinceStartup) * 100000);
						start = Time.realtimeSinceStartup;

						teksturaFarbe.SetPixels32(arrayFarbe);

						Debug.Log("3. Time: " + (start - Time.realtimeSinceStartup) * 100000);
						start = Time.realtimeSinceStartup;

						teksturaFarbe.Apply(false, false);
						isDrawSomething = true;

						Debug.Log("4. Time: " + (start - Time.realtimeSinceStartup) * 100000);
						start = Time.realtimeSinceStartup;

						rendererTrenutnogNokta.gameObject.GetComponent<NokatBase>().SetTexCrtanje(teksturaFarbe);

						start = Time.realtimeSinceStartup;
						teksturaFarbeMaskaSljokice.SetPixels32(arrayFarbeMaskaSljokice);

						Debug.Log("6. Time: " + (start - Time.realtimeSinceStartup) * 100000);
						start = Time.realtimeSinceStartup;
						teksturaFarbeMaskaSljokice.Apply(false, false);

						start = Time.realtimeSinceStartup;
						rendererTrenutnogNokta.gameObject.GetComponent<NokatBase>().SetTexMaskaSljokice(teksturaFarbeMaskaSljokice);

						start = Time.realtimeSinceStartup;


						texPozicijaOld = texPozicija;
						// Screen length of this drag step; the release taper uses it as its
						// distance.
						lastDistance = tempFloat;
					}
					else if (Vector2.Distance(new Vector2(texPozicijaOld.x, texPozicijaOld.y), new Vector2(texPozicija.x, texPozicija.y)) > dimenzijeCetkice.x * 1.15f) 
					{
						// Ovde je bojenje cetkicom u slobodnoj ruci, ne u stisak nego u pokret (saka je u pokretu) - pre nego sto se pusti cetkica
						Point[] arrayOfTachaka = new Point[5];
						for (int i = 0; i < 5; i++)
						{
							arrayOfTachaka[i] = texPozicija;
						}
						NamestiListuBojaZaTexturu(arrayOfTachaka, 5, false);
						
						teksturaFarbe.SetPixels32(arrayFarbe);
						teksturaFarbe.Apply(false, false);
						isDrawSomething = true;
						rendererTrenutnogNokta.gameObject.GetComponent<NokatBase>().SetTexCrtanje(teksturaFarbe);
                        
						teksturaFarbeMaskaSljokice.SetPixels32(arrayFarbeMaskaSljokice);
						teksturaFarbeMaskaSljokice.Apply(false, false);
						rendererTrenutnogNokta.gameObject.GetComponent<NokatBase>().SetTexMaskaSljokice(teksturaFarbeMaskaSljokice);
                        
						texPozicijaOld = texPozicija;
						lastDistance = tempFloat;
					}
				}
			}
			else
			{
				// Off the mesh, the old UV point is forgotten so re-entering does not draw a line
				// across the gap.
				texPozicijaOld = new Point(0,0);
			}
		}
        else if(Input.GetMouseButton(0) && sprejCetkica && PronadjiTackuSudara(Input.mousePosition))
        {
			// A spray held still stamps once every second frame at the current point.
			countFrame++;
			if (countFrame == 2)
			{
				countFrame = 0;
				Point[] arrayOfTachaka = new Point[1];
				for (int i = 0; i < 1; i++)
				{
					arrayOfTachaka[i] = texPozicija;
				}
				NamestiListuBojaZaTexturu(arrayOfTachaka, 1, false);


				teksturaFarbe.SetPixels32(arrayFarbe);
				teksturaFarbe.Apply(false, false);
				isDrawSomething = true;
				rendererTrenutnogNokta.gameObject.GetComponent<NokatBase>().SetTexCrtanje(teksturaFarbe);

				teksturaFarbeMaskaSljokice.SetPixels32(arrayFarbeMaskaSljokice);
				teksturaFarbeMaskaSljokice.Apply(false, false);
				rendererTrenutnogNokta.gameObject.GetComponent<NokatBase>().SetTexMaskaSljokice(teksturaFarbeMaskaSljokice);
			}
		}
	}

	// Vraca niz piksela koji treba da se ofarba, na nivou teksture (a ne lokalnom nivou)
	Point[] NamestiListuTacakaZaFarbanje()
	{
		// Point spacing is poludimenzija / intenzitetCetkice, and the count is floor(distance /
		// spacing). Example: radius 16 and intensity 8 give spacing 2, so a distance of 9 gives 4
		// points: lerps at 2/9, 4/9 and 6/9, then the exact new point. The old point itself is
		// never included.
		float tempFloat = Vector2.Distance(new Vector2(texPozicijaOld.x, texPozicijaOld.y), new Vector2(texPozicija.x, texPozicija.y));
		float intenzitetCetkice = 8;
		if (sprejCetkica)
			intenzitetCetkice = 3;
		else if (poludimenzija == 40)
			intenzitetCetkice = 5;
		int ukupanBroj = (int)Mathf.Floor(tempFloat / (poludimenzija / intenzitetCetkice)); //Ukupan broj tacaka u texture mapama 

		Point[] listTacakaZaFarbanje = null;

		// With no step to take, or with an old x or y of 0 (the cleared state), only the current
		// point is returned.
		if (ukupanBroj > 0 && texPozicijaOld.x != 0 && texPozicijaOld.y != 0)
		{
			//Inicializiraj niz
			listTacakaZaFarbanje = new Point[ukupanBroj];

			for (int i = 1; i < ukupanBroj; i++)
			{
				// Dobavljanje vektora pomereja u odnosu na starog
				Vector2 vektorIzmedju = Vector2.Lerp(new Vector2(texPozicijaOld.x, texPozicijaOld.y), new Vector2(texPozicija.x, texPozicija.y), i * (poludimenzija / intenzitetCetkice) / tempFloat);
				
				//Upisi element u niz
				listTacakaZaFarbanje[i - 1] = new Point((int)Mathf.Floor(vektorIzmedju.x), (int)Mathf.Floor(vektorIzmedju.y));
			}

			//Upisi element u niz
			listTacakaZaFarbanje[ukupanBroj - 1] = texPozicija;
		}
		else
        {
			ukupanBroj = 1;

			listTacakaZaFarbanje = new Point[ukupanBroj];
			listTacakaZaFarbanje[0] = texPozicija;
		}

		return listTacakaZaFarbanje;


	}

	int prored = 0;
	/// <summary>
	/// Stamps the first n points into both arrays, resizing the parametric brush between points.
	/// prored cycles 0..limit+1, and the radius changes each time it equals limit. Growth uses
	/// limit 50 / radius, so at radius 4 the first change comes at the 12th point. Shrinking uses
	/// limit 1, so the radius drops by suzenjeNaKraju every third point, but never below 5.
	/// </summary>
	void NamestiListuBojaZaTexturu(Point[] arrayOfPozicije, int n, bool isEndOfLine)
	{
		int indexPikselaMaske = 0;

		for (int i = 0; i < n; i++)
		{
			if (parametarskaCetkica)
			{
				if (isEndOfLine)
				{
					int radijusNamenjuci = 1;
					if (prored >radijusNamenjuci)
					{
						prored = 0;
					}
					else
					{
						prored++;
					}
					if (poludimenzija != 5 && prored == radijusNamenjuci)
					{
						poludimenzija -= suzenjeNaKraju;
						if (poludimenzija < 5)
							poludimenzija = 5;
						UcitajCetkicu();
					}
				}
				else
				{
					int poluprecnikKojiVazi = 50 / poludimenzija;
					if (prored >poluprecnikKojiVazi)
						prored = 0;
					else
						prored++;
					if (poludimenzija != poludimenzijaMax && prored == poluprecnikKojiVazi)
					{
						poludimenzija += suzenjeNaPocetku;
						if (poludimenzija > poludimenzijaMax)
							poludimenzija = poludimenzijaMax;
						UcitajCetkicu();
					}
				}
			}


			// Also updates the shared texPozicija, so after the call it holds the last stamped
			// point.
			texPozicija = arrayOfPozicije[i];//tacka u odnosu na texturu
			indexPiksela = texPozicija.x + texPozicija.y * dimenzijeFarbe.x; //tacka u lokalnoj bafer koordinati

			// The mask is half the width and height of the paint texture. Example: x 101, y 50,
			// width 512 gives 50 + 25 * 256.
			indexPikselaMaske = texPozicija.x / 2 + texPozicija.y / 2 * dimenzijeFarbe.x / 2; //ovo valjda zbog maske sljokice znaci upola manja od teksture


			// Example: at x 3 with half-width 10, the stamp reaches only 3 columns left, so it
			// never wraps into the previous row.
			if (texPozicija.x < polusirinaCetkice)
				cetMaxLevo = texPozicija.x;
			else
				cetMaxLevo = polusirinaCetkice;

			if (texPozicija.y < poluvisinaCetkice)
				cetMaxDole = texPozicija.y;
			else
				cetMaxDole = poluvisinaCetkice;

			int tempInt = dimenzijeFarbe.x - 1 - texPozicija.x;
			if (tempInt < polusirinaCetkice)
				cetMaxDesno = tempInt;
			else
				cetMaxDesno = polusirinaCetkice;

			tempInt = dimenzijeFarbe.y - 1 - texPozicija.y;
			if (tempInt < poluvisinaCetkice)
				cetMaxGore = tempInt;
			else
				cetMaxGore = poluvisinaCetkice;


			// IZCRTAVANJE
			for (brX = -cetMaxLevo; brX < cetMaxDesno + 1; brX++)
			{
				for (brY = -cetMaxDole; brY < cetMaxGore + 1; brY++)
				{ 
					// Nadji index odredjenog piksela i uzmi mu boju
					brInd = indexPiksela + brY * dimenzijeFarbe.x + brX;
					bojaFarbe = arrayFarbe[brInd];

					// Ako tekuci pixel nije jednak ovom odseku Alfe, namesti ga
					if (bojaAlfe.r != bojaFarbe.r || bojaAlfe.g != bojaFarbe.g || bojaAlfe.b != bojaFarbe.b || bojaAlfe.a != bojaFarbe.a)
					{
						
						// Uzmi boju pixela iz cetkice
						bojaCetkice = arrayCetkice[cetIndexCentra + brY * dimenzijeCetkice.x + brX];
						
						
						// Alpha is summed and clamped, while RGB is the alpha-weighted average
						// over the unclamped sum. Example: paint (200,0,0,100) under brush
						// (0,0,200,50) gives (133,0,66,150).
						if (bojaFarbe.a > 0 || bojaCetkice.a > 0)
						{
							// Iracunaj Alfu 
							recAlfa = bojaFarbe.a + bojaCetkice.a;
							bojaNova.a = (byte)(Mathf.Clamp(bojaFarbe.a + bojaCetkice.a, 0, 255));

							// Izracunaj boju pixela
							bojaNova.r = (byte)((bojaFarbe.r * bojaFarbe.a + bojaCetkice.r * bojaCetkice.a) / recAlfa);
							bojaNova.g = (byte)((bojaFarbe.g * bojaFarbe.a + bojaCetkice.g * bojaCetkice.a) / recAlfa);
							bojaNova.b = (byte)((bojaFarbe.b * bojaFarbe.a + bojaCetkice.b * bojaCetkice.a) / recAlfa);
							
							// Postavi novu boju tekucem pixelu
							arrayFarbe[brInd] = bojaNova;
						}
					}

					


					// brY / 2 and brX / 2 truncate toward zero, so several paint pixels map to one
					// mask pixel, and that mask pixel takes the brush alpha once for each of them.
					int brIndMaske = indexPikselaMaske + brY / 2 * dimenzijeFarbe.x / 2 + brX / 2;

					if (lakType == "glitter")
					{
						byte zero = 0;
						arrayFarbeMaskaSljokice[brIndMaske] = new Color32 (zero, zero, zero, (byte)(Mathf.Clamp(arrayFarbeMaskaSljokice[brIndMaske].a + bojaCetkice.a, 0, 255)));
					}
					else{
						byte full = 255;
						arrayFarbeMaskaSljokice[brIndMaske] = new Color32 (full, full, full, (byte)(Mathf.Clamp(arrayFarbeMaskaSljokice[brIndMaske].a - bojaCetkice.a, 0, 255)));
					}

					


				}
			}
		}
	}


	/// <summary>
	/// Must run before PronadjiTackuSudara, which scales UVs by dimenzijeFarbe.
	/// </summary>
	void UcitajFarbu(  )
	{
		arrayFarbe = teksturaFarbe.GetPixels32();
		arrayFarbeMaskaSljokice = teksturaFarbeMaskaSljokice.GetPixels32();
		//Dimenzije farbe kao tacka sa koordinatama..
		dimenzijeFarbe = new Point(teksturaFarbe.width, teksturaFarbe.height);
	}

	/// <summary>
	/// Procedural brushes fill a (2r+1)² stamp with colour bojaAlfe and alpha intenzitetAlfe times
	/// the curve at distance / r. Example: r 4 at offset (3,0) evaluates the curve at 0.75. Other
	/// brushes take their pixels from teksturaCetkice.
	/// </summary>
	void UcitajCetkicu()
	{
		if (parametarskaCetkica || sprejCetkica)
		{
			dimenzijeCetkice = new Point(2 * poludimenzija + 1, 2 * poludimenzija + 1);//puni prečnik
			arrayCetkice = new Color32[(int)Mathf.Pow(dimenzijeCetkice.x, 2)];// dim list = (2n+1)^2
			poluvisinaCetkice = poludimenzija;
			polusirinaCetkice = poludimenzija;
			cetIndexCentra = poludimenzija * dimenzijeCetkice.x + poludimenzija;


			for (brX = -poludimenzija; brX < poludimenzija + 1; brX++)
			{
				for (brY = -poludimenzija; brY < poludimenzija + 1; brY++)
				{
					stdDev = Mathf.Sqrt(Mathf.Pow(brX, 2) + Mathf.Pow(brY, 2)) / poludimenzija;
                    if (sprejCetkica)
						alfa1 = (int)(intenzitetAlfe * fallofKrivaSprej.Evaluate(stdDev));
					else
						alfa1 = (int)(intenzitetAlfe * fallofKriva.Evaluate(stdDev));
					
					bojaCetkice = bojaAlfe;
					bojaCetkice.a = (byte)alfa1;
					arrayCetkice[cetIndexCentra + brY * dimenzijeCetkice.x + brX] = bojaCetkice;
				}
			}
			
		}
        else
        {
            Color32[] arrayOfColors;
			if (!isTackastaPecat)
            {
                arrayOfColors = teksturaCetkice.GetPixels32();
				dimenzijeCetkice = new Point(teksturaCetkice.width, teksturaCetkice.height);
			}
            else
            {
                Color32[] arrayTemp = teksturaCetkice.GetPixels32();

                // A fixed 127 by 127 block whose position in the source array is set by stikerX
                // and stikerY.
                arrayOfColors = new Color32[16129];

                //dimenzije
				dimenzijeCetkice = new Point(127, 127);

                for (int i = 0; i < 127; i++)
                    for (int j = 0; j < 127; j++)
                    {
                        arrayOfColors[i * 127 + j] = 
							arrayTemp[((7 - stikerX) * 128 + i) * 1024 + stikerY * 128 + j];
                    }
            }


			// Pravljenje kopije piksela manje strimne teksture
			int sirinaa = dimenzijeCetkice.x;
			int visina = dimenzijeCetkice.y;
			int brElem = 0;

			// Keeps only rows and columns where index % scaleTex == scaleTex - 1; with scale 2 a
			// 127 stamp keeps 1, 3 … 125, giving 63 by 63. With scale 1 it keeps everything.
			arrayCetkice = new Color32[(sirinaa / scaleTex) * (visina / scaleTex)];
            Debug.Log("lenght: " + arrayCetkice.Length);

			for (int k = 0; k < visina; k++)
			{
				if (k % scaleTex != scaleTex - 1 && scaleTex != 1)
					continue;
				for (int l = 0; l < sirinaa; l++)
				{
					if (l % scaleTex != scaleTex - 1 && scaleTex != 1)
						continue;

					Color tempBoja = arrayOfColors[k * sirinaa + l];
				

					if (teksturaSaBojenjem)
					{
                        // Pixels with any channel below 0.95 are multiplied by the brush colour;
                        // near-white pixels keep their own colour.
                        if (tempBoja.r < .95f || tempBoja.g < .95f || tempBoja.b < .95f)
						{
							tempBoja = new Color(tempBoja.r * ((Color)bojaAlfe).r, tempBoja.g * ((Color)bojaAlfe).g, tempBoja.b * ((Color)bojaAlfe).b, tempBoja.a);
                        }
                    }

					arrayCetkice[brElem] = tempBoja;
					brElem++;

				}
			}

			dimenzijeCetkice = new Point(sirinaa / scaleTex, visina / scaleTex);
            Debug.Log("dimenzijeCetkice" + dimenzijeCetkice);
			// Example: a 63-wide stamp gives half-sizes of 31 and a centre index of 31 * 63 + 31.
			poluvisinaCetkice = (int)Mathf.Floor((dimenzijeCetkice.y - 1) / 2);
			polusirinaCetkice = (int)Mathf.Floor((dimenzijeCetkice.x - 1) / 2);
			cetIndexCentra = poluvisinaCetkice * dimenzijeCetkice.x + polusirinaCetkice;
		}
		

	



	}

	bool PronadjiTackuSudara(Vector3 rayVector)
	{

		// Only colliders on layer 8 are hit, up to 500 units away.
		int pickingMask = 1 << 8;

		if (!Physics.Raycast(kamera.ScreenPointToRay(rayVector),out pogodak,500.0f, pickingMask))
			return false;
		rendererTrenutnogNokta = pogodak.collider.gameObject.transform.parent.renderer;
        

		// Hits are refused unless the renderer's parent has the same name as the parent of the
		// object Parser returns for the camera's current Target.
		string str = Parser.getSakaObject(GameObject.Find("Room01").transform.FindChild("HolderCamera").FindChild("SceneCamera").GetComponent<AnimationSaka>().Target).transform.parent.name;

		if (rendererTrenutnogNokta != null && rendererTrenutnogNokta.transform.parent.transform.name != str)
			return false;
		

		rendererPogodak = pogodak.collider.renderer;//sam mesh nokta (objekat)
        
		colliderPogodak = pogodak.collider.GetComponent<MeshCollider>(); // Texture Coordinates veze vrh poligona sa pozicijom u mapi


		// RaycastHit.textureCoord is only filled for MeshCollider hits, so other colliders are
		// refused.
		if (rendererPogodak == null || rendererPogodak.sharedMaterial == null || colliderPogodak == null)
			return false;
        
		
		if (pogodak.transform.parent.name == "3MiddleFemaleAlmondNAIL_OBJ")
			Debug.Log("Udaren: " + pogodak.transform.parent.name);
        

		// UV to pixel: u 0.5 on a 512-wide texture gives column 256.
		texPozicija = new Point((int)Mathf.Floor(pogodak.textureCoord.x * dimenzijeFarbe.x),(int)Mathf.Floor(pogodak.textureCoord.y * dimenzijeFarbe.y));
		indexPiksela = texPozicija.x + texPozicija.y * dimenzijeFarbe.x;

		return true;
	}

    /// <summary>
    /// Blends a tinted pattern over the whole paint array, assumed to be 512 by 512 with a 256 by
    /// 256 mask. Each source pixel covers a 2x2 target group (i / 2, j / 2), so a 256 by 256 block
    /// picked by paternX and paternY fills the target. The result is pushed to undo.
    /// </summary>
    public void SetPatern(Texture2D teksturaPaterna, int paternX, int paternY, Color bojaPatern)
    {
        Debug.Log("Patern color: " + bojaPatern.ToString());
        Color tempColor;
        Color32[] arrayPretvaranje = teksturaPaterna.GetPixels32();
        Debug.Log("SetPatern " + paternX.ToString() + " : " + paternY.ToString());
        for (int i = 0; i < 512; ++i)
        {
            for (int j = 0; j < 512; ++j)
            {
                tempColor = arrayPretvaranje[(paternY * 256 + i / 2) * 1024 + paternX * 256 + j / 2];
                tempColor = new Color(tempColor.r * bojaPatern.r, tempColor.g * bojaPatern.g, tempColor.b * bojaPatern.b, tempColor.a);
                bojaFarbe = arrayFarbe[i * 512 + j];
                bojaCetkice = tempColor;

                // Three passes, each feeding its result back in, pull the colour toward the
                // pattern. Example: opaque red under opaque blue gives r 127, b 127, then r 63, b
                // 191, then r 31, b 223. Alpha is the maximum of the two, not their sum.
                for (int k = 0; k < 3; ++k)
                {
                    //Iracunaj i postavi novu boju
                    //Ako obojamo iznad providne boje
                    if (bojaFarbe.a > 0 || bojaCetkice.a > 0)
                    {
                        recAlfa = bojaFarbe.a + bojaCetkice.a;
                        bojaNova.r = (byte)((bojaFarbe.r * bojaFarbe.a + bojaCetkice.r * bojaCetkice.a) / recAlfa);
                        bojaNova.g = (byte)((bojaFarbe.g * bojaFarbe.a + bojaCetkice.g * bojaCetkice.a) / recAlfa);
                        bojaNova.b = (byte)((bojaFarbe.b * bojaFarbe.a + bojaCetkice.b * bojaCetkice.a) / recAlfa);
                    }
                    else
                        recAlfa = 0;
                    alfa1 = bojaFarbe.a;
                    alfa2 = bojaCetkice.a;
                    bojaNova.a = (byte)Mathf.Max(alfa1, alfa2);

                    bojaFarbe = bojaNova;
                }
                arrayFarbe[i * 512 + j] = bojaNova;
                

                //Obojaj mapu
                int ind = i / 2 * 256 + j / 2;
                if (lakType == "glitter")
                {
                    byte zero = 0;
                    arrayFarbeMaskaSljokice[ind] = new Color32(zero, zero, zero, (byte)(Mathf.Clamp(arrayFarbeMaskaSljokice[ind].a + bojaCetkice.a, 0, 255)));
                }
                else
                {
                    byte full = 255;
                    arrayFarbeMaskaSljokice[ind] = new Color32(full, full, full, (byte)(Mathf.Clamp(arrayFarbeMaskaSljokice[ind].a - bojaCetkice.a, 0, 255)));
                }

            }
        }

        teksturaFarbe.SetPixels32(arrayFarbe);
        teksturaFarbe.Apply(false, false);
        
        teksturaFarbeMaskaSljokice.SetPixels32(arrayFarbeMaskaSljokice);
        teksturaFarbeMaskaSljokice.Apply(false, false);

        PushToUndo();
        GameObject.Find("UiCanvasMainMenu").GetComponent<ApplicationScript>().ShowUndoButton();


        StartCoroutine(Refresh());
    }

    #region Parametri Cetkica


	/// <summary>
	/// Only raises the flag; LateUpdate rebuilds the stamp with the new colour.
	/// </summary>
	public void SetBrush(Color32 colorAlfa)
    {
		this.bojaAlfe = colorAlfa;
		promenjeniParametri = true;
	}
	/// <summary>
	/// Sets the live and full radius and the growth step (r + 5) / 10, e.g. 2 for radius 20. It
	/// does not raise promenjeniParametri itself.
	/// </summary>
	public void SetBrush(int poluDim)
    {
		this.poludimenzija = poluDim;
		poludimenzijaMax = poludimenzija;
		suzenjeNaPocetku = (poludimenzija + 5) / 10;
	}

	/// <summary>
	/// The colour overload raises the rebuild flag; a null curve keeps the current fallofKriva.
	/// </summary>
	public void SetBrush(int poluDim, Color32 colorAlfa, AnimationCurve kriva)
    {
		this.SetBrush(poluDim);
		this.SetBrush(colorAlfa);
		if (kriva != null)
			this.fallofKriva = kriva;
	}

	/// <summary>
	/// Spray uses a radius of 100 and full alpha intensity, and falls off along fallofKrivaSprej.
	/// </summary>
	public void SetSprejCetkicu()
    {
		parametarskaCetkica = false;
		sprejCetkica = true;
		intenzitetAlfe = 255;
		poludimenzija = 100;
		promenjeniParametri = true;
	}

	/// <summary>
	/// The given size also becomes poludimenzijaMax and sets the growth step through SetBrush(int).
	/// </summary>
	public void SetParametarskuCetkicu(int size)
    {
		parametarskaCetkica = true;
		sprejCetkica = false;
		intenzitetAlfe = 255;
		this.SetBrush(size);
		promenjeniParametri = true;
	}

	/// <summary>
	/// Textured stamp tinted by bojaAlfe and downsampled by scale.
	/// </summary>
	public void SetTeksturaCetkicu(int scale)
    {
		teksturaSaBojenjem = true;
		parametarskaCetkica = false;
		sprejCetkica = false;
		intenzitetAlfe = 255;
		scaleTex = scale;		
		promenjeniParametri = true;
        StartCoroutine(Refresh());
	}

	/// <summary>
	/// Only when teksturaSaBojenjem is set: clones the active texture, waits a frame, then reloads
	/// arrayFarbe from the clone and writes it back. The clone is destroyed one frame later.
	/// </summary>
	private IEnumerator Refresh()
    {
		//refresh color of texture
        if (teksturaSaBojenjem)
            {
				Texture2D tempTeksturaFarbe = (Texture2D)Instantiate(teksturaFarbe);
				yield return null;

				arrayFarbe = null;
				arrayFarbe = tempTeksturaFarbe.GetPixels32();
				teksturaFarbe.SetPixels32(arrayFarbe);
				teksturaFarbe.Apply(false, false);
				yield return null;

				Destroy(tempTeksturaFarbe);
            }
	}
    #endregion
}
