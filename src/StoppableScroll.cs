/*
 * A ScrollRect whose current drag can be cancelled: once StopDrag is called, drag events end the
 * drag instead of scrolling.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StoppableScroll : ScrollRect {
	private bool dragStop = false;

	public void StopDrag(){
		dragStop = true;
	}
	
	public override void OnBeginDrag(PointerEventData eventData){
		// Cleared here so each new drag scrolls normally.
		dragStop = false;
		
		base.OnBeginDrag(eventData);
	}

	public  override void OnDrag(PointerEventData eventData){
		if(dragStop) {
			eventData.dragging = false;
			OnEndDrag(eventData);
			return;
		}
		
		base.OnDrag (eventData);
	}
}
