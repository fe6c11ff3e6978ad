/*
 * Shows up to three promotion icons whose pictures and links come from a downloaded asset bundle.
 * Start caches the icon scales and calls InitCrossPromotion. That method either reuses the version
 * kept in the static cp_version or first fetches the version as text, and a positive version leads
 * to DownloadAndCache. That coroutine fills in the icons, lays them out by how many links were
 * found and reveals the panel. Taps work as on the other screens: a press enlarges the first icon
 * hit, and a release restores the scales and opens a link only if the press and the release hit
 * the same icon.
 */
using UnityEngine;
using System.Collections;

public class CrossPromotionController : MonoBehaviour {
    // Select Object
    private GameObject selectedObj;

    // Sound
    private AudioSource buttonClick;

    // component
    public GameObject crossPromotionObj;
    public GameObject icon1;
    public GameObject sprite1;
    public GameObject icon2;
    public GameObject sprite2;
    public GameObject icon3;
    public GameObject sprite3;

    private Vector3 iconScl1;
    private Vector3 iconScl2;
    private Vector3 iconScl3;

    private string iconUrl1;
    private string iconUrl2;
    private string iconUrl3;

    /// <summary>
    /// Static so it lasts across scene loads: 0 means not yet known, a positive value is the bundle
    /// version, and a negative value turns the feature off.
    /// </summary>
    public static int cp_version = 0;

    private string CP_VERSION_URL = "http://promo.example:8081/boomdots/cpversion";
    private string BUNDLE_URL = "http://promo.example:8081/crosspromotion/boomdots/CrossPromotion.unity3d";
    private string ASSET_NAME = "CrossPromotion";

    void Start() {
        iconScl1 = icon1.transform.localScale;
        iconScl2 = icon2.transform.localScale;
        iconScl3 = icon3.transform.localScale;
        buttonClick = GetComponent<AudioSource>();
        InitCrossPromotion();
    }

    void Update() {
        if(Input.GetMouseButtonDown(0)) {
            selectedObj = null;
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D[] hits = Physics2D.RaycastAll(position, Vector2.zero);
            foreach (RaycastHit2D hit in hits) {
                if (hit.collider != null){
                    GameObject icon = hit.collider.gameObject;
                    selectedObj = icon;
                    // Held icons grow by only 5%; release resets all three icons from the cached
                    // scales.
                    icon.transform.localScale = icon.transform.localScale * 1.05f;
                    return;
                }
            }
        } else if(Input.GetMouseButtonUp(0)) {
            icon1.transform.localScale = iconScl1;
            icon2.transform.localScale = iconScl2;
            icon3.transform.localScale = iconScl3;
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D[] hits = Physics2D.RaycastAll(position, Vector2.zero);
            foreach (RaycastHit2D hit in hits) {
                if (hit.collider != null){
                    if(hit.collider.gameObject == icon1 && selectedObj == icon1) {
                        onIcon1Click();
                    } else if(hit.collider.gameObject == icon2 && selectedObj == icon2) {
                        onIcon2Click();
                    } else if(hit.collider.gameObject == icon3 && selectedObj == icon3) {
                        onIcon3Click();
                    }
                }
            }
        }
    }

    private void onIcon1Click() {
        Settings.playSound(buttonClick);
        // The link stays null until the bundle supplies it, so a tap before or without a download
        // only plays the click.
        if(iconUrl1 != null) {
            Application.OpenURL(iconUrl1);
        }
    }

    private void onIcon2Click() {
        Settings.playSound(buttonClick);
        if(iconUrl2 != null) {
            Application.OpenURL(iconUrl2);
        }
    }

    private void onIcon3Click() {
        Settings.playSound(buttonClick);
        if(iconUrl3 != null) {
            Application.OpenURL(iconUrl3);
        }
    }



    IEnumerator DownloadAndCache(int version) {
        // The cache has to be ready before LoadFromCacheOrDownload can use it.
        while (!Caching.ready)
            yield return null;

        // Unity keys the cached bundle by URL and version, so the same version loads from the
        // cache and a higher one downloads again.
        using (WWW www = WWW.LoadFromCacheOrDownload(BUNDLE_URL, version)) {
            yield return www;
            if (www.error == null) {
                AssetBundle bundle = www.assetBundle;
                TextAsset ta = bundle.Load("url", typeof(TextAsset)) as TextAsset;
                char[] delimiterChars = {' ', '\t', '\n'};
                // The bundle's "url" text holds one link per icon, separated by spaces, tabs or
                // newlines. Each entry is trimmed again, which removes leftover whitespace such as
                // a carriage return.
                string[] urls = ta.text.Trim().Split(delimiterChars);

                // Each of the first three entries sets a link, loads the matching icon_N sprite
                // and shows that icon. Entries after the third are ignored.
                if(urls.Length > 0) {
                    this.iconUrl1 = urls[0].Trim();

                    sprite1.GetComponent<SpriteRenderer>().sprite = bundle.Load("icon_1", typeof(Sprite)) as Sprite;

                    icon1.SetActive(true);
                }

                if(urls.Length > 1) {
                    this.iconUrl2 = urls[1].Trim();

                    sprite2.GetComponent<SpriteRenderer>().sprite = bundle.Load("icon_2", typeof(Sprite)) as Sprite;

                    icon2.SetActive(true);
                }

                if(urls.Length > 2) {
                    this.iconUrl3 = urls[2].Trim();

                    sprite3.GetComponent<SpriteRenderer>().sprite = bundle.Load("icon_3", typeof(Sprite)) as Sprite;

                    icon3.SetActive(true);
                }

                // Layout by count: one icon is centred at x = 0, two sit at −13 and 13, and three
                // keep their scene positions.
                if(urls.Length == 1) {
                    Vector3 p1 = icon1.transform.localPosition;
                    p1.x = 0;
                    icon1.transform.localPosition = p1;
                } else if(urls.Length == 2) {
                    Vector3 p1 = icon1.transform.localPosition;
                    Vector3 p2 = icon2.transform.localPosition;
                    p1.x = -13;
                    p2.x = 13;
                    icon1.transform.localPosition = p1;
                    icon2.transform.localPosition = p2;
                }

                if(urls.Length > 0) {
                    crossPromotionObj.SetActive(true);
                }
                
                // Passing false unloads the bundle's own data but keeps the sprites already loaded
                // from it in use.
                bundle.Unload(false);
            } else {
                Debug.Log ("ERROR: " + www.error);
            }   
        }
    }

    private void InitCrossPromotion() {
        if(cp_version < 0) return;
        if(cp_version > 0) {
            StartCoroutine(DownloadAndCache(cp_version));
        } else {
            // When the version is unknown, it is requested first, and the reply decides whether to
            // download.
            WWW www = new WWW(CP_VERSION_URL);
            StartCoroutine(RequestCPVersion(www));
        }
    }

    IEnumerator RequestCPVersion(WWW www) {
        yield return www;

        if(www.error == null) {
            Debug.Log("WWW Ok!: " + www.data);
            if(!www.data.Trim().Equals(string.Empty)) {
                // TryParse writes straight into cp_version, so the result carries over to later
                // scenes. A positive value downloads now and next time loads directly, 0 means the
                // server is asked again next time, and a negative value stops further attempts. An
                // empty reply leaves the value at 0.
                bool canConvert = int.TryParse(www.data.Trim(), out cp_version);
                if(canConvert) {
                    if(cp_version > 0) {
                        StartCoroutine(DownloadAndCache(cp_version));
                    }
                } else {
                    // A reply that is not a number leaves 0, so the version is requested again on
                    // the next visit.
                    cp_version = 0;
                }
            }
        } else {
            Debug.Log("WWW Error: "+ www.error);
        }
        // The request was created outside a using block, so it is disposed here once the reply has
        // been handled.
        www.Dispose();
    }
}
