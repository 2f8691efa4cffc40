/*
 * Models a searchable cupboard. The room calls Search on each pass while the doctor stands in
 * range, and a progress bar fills over one second of accumulated time. On completion the cupboard
 * either gives the doctor a med kit, up to a cap of three on the game manager, or reports empty.
 * It then shows the open sprite and is never searched again.
 */
using UnityEngine;

public class Cupboard : MonoBehaviour
{
    public bool HasMedPack;
    public SpriteRenderer Sprite;
    public SpriteRenderer SearchBar;
    public Room Room;
    public Sprite OpenSprite;
    private float search = 0;
    private AudioClip medkitFoundClip = null;
    private AudioClip medkitEmptyClip = null;

    void Start()
    {
        if (medkitFoundClip == null)
        {
            medkitFoundClip = Resources.Load<AudioClip>("Sounds/MedKitFound");
            medkitEmptyClip = Resources.Load<AudioClip>("Sounds/MedKitEmpty");
        }
    }

    void Update()
    {

    }

    public void Search()
    {
        if (search < 1)
        {
            search = Mathf.Min(1, search + Time.deltaTime);
            // The bar's x scale grows from 0 to 0.5 with progress.
            SearchBar.transform.localScale = new Vector3(search * 0.5f, 0.1f, 1);

            if (search >= 1)
            {
                // When the doctor already holds three kits, the kit is not given, but the cupboard
                // still opens as searched.
                if (HasMedPack && Room.gameManager.doctorHealthPackCount < 3)
                {
                    Room.gameManager.doctorHealthPackCount++;
                    Room.gameManager.UpdateMedKits();

                    Room.gameManager.DoctorPlayer.SetSpeech("Hooray!", medkitFoundClip, Color.white, 0.3f);
                }
                else
                {
                    Room.gameManager.DoctorPlayer.SetSpeech("Empty!", medkitEmptyClip, Color.white, 0.3f);
                }
                SearchBar.transform.localScale = new Vector3(0, 0.1f, 1);
                Sprite.sprite = OpenSprite;
            }
        }
    }
}
