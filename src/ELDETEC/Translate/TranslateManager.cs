using System.Collections.Generic;
using ELDETEC.Unity;
using ELDETEC.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace ELDETEC.Translate
{
	/// <summary>
	/// Text table: one line an id, with its Japanese and English texts, tab separated. The texts of
	/// Config.Language are kept; every language other than Japanese reads English.
	/// </summary>
	public class TranslateManager : Singleton<TranslateManager>
	{
		private Dictionary<string, string> texts = new Dictionary<string, string>();

		public void Read(string path) {
			int column = Config.Language == SystemLanguage.Japanese ? 1 : 2;
			this.texts.Clear();
			foreach(var line in Resources.Load<TextAsset>(path).text.Split('\n')) {
				var cells = line.TrimEnd('\r').Split('\t');
				if(cells.Length > column) {
					this.texts[cells[0]] = cells[column];
				}
			}
		}

		public string GetText(string id) {
			return this.texts[id];
		}

		/// <summary>
		/// Every UI Text in the scene whose text is an id of the table gets that id's text.
		/// </summary>
		public void ApplyAllUIText() {
			foreach(var text in Object.FindObjectsOfType<Text>()) {
				if(this.texts.ContainsKey(text.text)) {
					text.text = this.texts[text.text];
				}
			}
		}
	}
}
