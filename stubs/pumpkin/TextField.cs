// Stand-in for uniSWF's text field (pumpkin.text.TextField): it holds its text.
using pumpkin.display;

namespace pumpkin.text {

	public class TextField : DisplayObject {
		public string text = "";
	}
}
