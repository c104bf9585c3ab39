/*
 * Dropdown that, after the base handling, reports each UI event to onHandle with a code: 0 cancel,
 * 1 click, 2 submit, 3 select, 4 deselect.
 */
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class DropdownPlus : Dropdown {

		public Dropdown.DropdownEvent onHandle { get; set;}

		protected override void Awake()
		{
			base.Awake();
			// Created in Awake, so listeners added before Awake, or through a replaced event, are
			// lost.
			onHandle = new DropdownEvent();
		}

		public override void OnCancel(BaseEventData eventData)
		{
			base.OnCancel(eventData);
			onHandle.Invoke (0);
		}

		public override void OnPointerClick(PointerEventData eventData)
		{
			base.OnPointerClick(eventData);
			onHandle.Invoke (1);
		}

		public override void OnSubmit(BaseEventData eventData)
		{
			base.OnSubmit(eventData);
			onHandle.Invoke (2);
		}

		public override void OnSelect(BaseEventData eventData)
		{
			base.OnSelect(eventData);
			onHandle.Invoke (3);
		}

		public override void OnDeselect(BaseEventData eventData)
		{
			base.OnDeselect(eventData);
			onHandle.Invoke (4);
		}
	}
}
