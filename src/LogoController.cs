/*
 * Picks the logo sprite once at Start from Config.Language. Japanese gets the jpn sprite, and
 * every other language gets the eng sprite.
 */
using ELDETEC.Unity;
using UnityEngine;
using UnityEngine.UI;
using SA.Pattern;

[RequireComponent(typeof(Image))]
public class LogoController : MonoBehaviour
{
	#region Inspector
	[SerializeField]
	Sprite jpn;
	[SerializeField]
	Sprite eng;
	#endregion

	private Image image;

	// Use this for initialization
	void Start () {
		this.image = GetComponent<Image>();
		if(Config.Language == SystemLanguage.Japanese) {
			this.image.sprite = this.jpn;
		} else {
			this.image.sprite = this.eng;
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
