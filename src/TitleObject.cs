/*
 * Swaps this object's mesh to the one listed for the selected language and refreshes it whenever
 * Localization raises its change event while the object is enabled. If the selected language has
 * no entry, the base language's entry is used. If neither has one, the mesh is left as it is. On
 * iPhone an entry's meshIOS is preferred when set.
 */
using UnityEngine;

public class TitleObject : MonoBehaviour {

    public LocalizeMesh[] localizeMesh = null;

    MeshFilter meshFilter = null;

    /// <summary>
    /// Subscribing in OnEnable and removing in OnDisable means disabled objects are not updated. If
    /// Localization does not exist at enable time, this object never subscribes.
    /// </summary>
    void OnEnable()
    {
        if (Localization.Instance != null)
        {
            Localization.Instance.localizingAction += LanguageUpdate;
        }
    }

    void OnDisable()
    {
        if (Localization.Instance != null)
        {
            Localization.Instance.localizingAction -= LanguageUpdate;
        }
    }

	void Start () {
        meshFilter = GetComponent<MeshFilter>();
        LanguageUpdate();
	}

    void LanguageUpdate()
    {
        // The change event can fire before Start has fetched the MeshFilter, so it is looked up
        // here as well.
        if (meshFilter == null)
        {
            meshFilter = GetComponent<MeshFilter>();
        }

        if (meshFilter != null)
        {
            string languageCode = Localization.Instance.GetSelectLanguage();
            bool isFind = false;
            if (localizeMesh != null)
            {
                for (int i = 0; i < localizeMesh.Length; ++i)
                {
                    if (localizeMesh[i].languageCode == languageCode)
                    {
                        if (Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            if (localizeMesh[i].meshIOS != null)
                            {
                                meshFilter.mesh = localizeMesh[i].meshIOS;
                            }
                            else
                            {
                                meshFilter.mesh = localizeMesh[i].mesh;
                            }
                        }
                        else
                        {
                            meshFilter.mesh = localizeMesh[i].mesh;
                        }
                        isFind = true;
                        break;
                    }
                }

                // Fallback pass over the same list using the base language code. Its result is not
                // tracked, so a missing base entry simply leaves the current mesh.
                if (!isFind)
                {
                    languageCode = Localization.Instance.baseLanguageCode;

                    for (int i = 0; i < localizeMesh.Length; ++i)
                    {
                        if (localizeMesh[i].languageCode == languageCode)
                        {
                            if (Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                if (localizeMesh[i].meshIOS != null)
                                {
                                    meshFilter.mesh = localizeMesh[i].meshIOS;
                                }
                                else
                                {
                                    meshFilter.mesh = localizeMesh[i].mesh;
                                }
                            }
                            else
                            {
                                meshFilter.mesh = localizeMesh[i].mesh;
                            }
                            break;
                        }
                    }
                }
            }
        }
    }
}
