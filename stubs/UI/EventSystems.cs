// Stand-in for UnityEngine.EventSystems: the pointer data and the click, drag and drop handlers.
namespace UnityEngine.EventSystems {
	/// <summary>
	/// Only a position here; Unity's PointerEventData also carries button, delta and drag targets.
	/// </summary>
	public class PointerEventData {
		public Vector2 position;
	}

	public interface IEventSystemHandler { }

	public interface IPointerClickHandler : IEventSystemHandler {
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IBeginDragHandler : IEventSystemHandler {
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler {
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler {
		void OnEndDrag(PointerEventData eventData);
	}

	public interface IDropHandler : IEventSystemHandler {
		void OnDrop(PointerEventData eventData);
	}
}
