using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model.Logs;
using BrineLia;

namespace HistoryBrowserProxy.Model
{
	/// <summary>
	/// Базовый класс для элемента отображения дерева записей
	/// </summary>
	public abstract class RecordViewBase : TreeBase, IRecordView
	{
		private RecordData _rData;

		/// <summary>
		/// Запись, котрую представляет данный элемент
		/// </summary>
		public RecordData RData
		{
			get { return _rData; }
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="rData">Запись, котрую представляет данный элемент</param>
		public RecordViewBase(RecordData rData)
		{
			_rData = rData;
		}
	}

	/// <summary>
	/// Базовый класс для элемента отображения дерева записей, базирующийся на времени
	/// </summary>
	public abstract class TimeEventBase : RecordViewBase, IRecordViewTimeEvent
	{
		/// <summary>
		/// Порядок записи для сортировки
		/// </summary>
		public int OrderZ { get; set; }

		/// <summary>
		/// Имя, которое выводится как заголовок
		/// </summary>
		public abstract string Name { get; }

		/// <summary>
		/// Подсказка, которая появляется при наведении на заголовок
		/// </summary>
		public abstract string ToolTip { get; }

		/// <summary>
		/// Отображать ли событие в виде объекта в истории
		/// </summary>
		public abstract bool IsView { get; }

		/// <summary>
		/// Имя плагина-отображателя
		/// </summary>
		public string InstanceName { get; set; }

		/// <summary>
		/// Время события
		/// </summary>
		public abstract DateTime TimeEvent { get; }

		/// <summary>
		/// Фон заголовка
		/// </summary>
		public abstract Brush Background { get; }

		/// <summary>
		/// Отладочная информация
		/// </summary>
		public abstract string DebugInfo { get; }

		/// <summary>The place of this event in its whole tree, depth first from the root (0).</summary>
		public int IndexFromFirstParent
		{
			get { return new[] { FirstParent }.Concat(FirstParent.FlatThis).ToList().IndexOf(this); }
		}

		/// <summary>The children, as the timeline views enumerate an event.</summary>
		public IEnumerator<ITreeBase> GetEnumerator() { return Children.GetEnumerator(); }
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="instanceName">Имя, которое выводится как заголовок</param>
		/// <param name="parent">Родитель в дереве</param>
		/// <param name="rData">Запись, котрую представляет данный элемент</param>
		public TimeEventBase(string instanceName, ITreeBase parent, RecordData rData)
			: base(rData)
		{
			InstanceName = instanceName;

			if(parent != null)
				parent.AddChild(this, true);
		}

		/// <summary>
		/// Инвертирует получить объект-запись, к которой относится данная запись.
		/// </summary>
		/// <param name="item">Элемент записи</param>
		/// <param name="isViewObjects">true - только элементы отображения, null - и тот и то, false - только события</param>
		/// <param name="code">Если не null, то код событие-записи, на который ищем relation</param>
		/// <returns></returns>
		public static IRecordViewTimeEvent FindRevertRelation(IRecordViewTimeEvent item, bool? isViewObjects = true, string code = null)
		{
			// Climbs from the item towards the root; at each level it first looks at earlier
			// siblings, then at the parent itself, so the nearest earlier match wins before any
			// ancestor.
			IRecordViewTimeEvent revertItem = item.Parent as IRecordViewTimeEvent;

			IRecordViewTimeEvent retRecord = null;
			IRecordViewTimeEvent item_child = item;

			bool isFirst = true;
			// Index of the item among its parent's children; -1 when there is no parent, in which
			// case the loop never runs and null is returned.
			var idx_child = revertItem == null ? -1 : revertItem.Children.IndexOf(item_child);

			while(revertItem != null)
			{
				// On the first level only siblings placed before the item count; on higher levels
				// every sibling except the branch just climbed from counts. Candidates must not be
				// later in time than the current child.
				var recordSrc = revertItem.Children.Cast<IRecordViewTimeEvent>().Where((r, i) =>
					(isFirst ? i < idx_child : r != item_child)
					&& (isViewObjects == null || isViewObjects.Value == r.IsView)
					&& (string.IsNullOrWhiteSpace(code) || r.RData.Code.Equals(code))
					&& (r.TimeEvent <= item_child.TimeEvent)
				);

				if(recordSrc.Any())
				{
					// The second OrderByDescending replaces the first ordering rather than
					// refining it, so the result is the latest TimeEvent; OrderZ takes effect only
					// through the stable sort among equal times.
					retRecord = recordSrc.OrderByDescending(r => r.OrderZ).OrderByDescending(r => r.TimeEvent).First();
					break;
				}

				// With no matching sibling, the parent itself is the relation if it passes the
				// same view and code filters.
				if((isViewObjects == null || isViewObjects.Value == revertItem.IsView)
				   && (string.IsNullOrWhiteSpace(code) || revertItem.RData.Code.Equals(code)))
				{
					retRecord = revertItem;
					break;
				}

				// Move up one level; the parent becomes the child whose siblings are searched
				// next.
				item_child = revertItem;
				revertItem = revertItem.Parent as IRecordViewTimeEvent;
				isFirst = false;
			}

			return retRecord;
		}

		/// <summary>
		/// Получить объект-запись, к которой относится данная запись.
		/// </summary>
		/// <param name="item">Элемент записи</param>
		/// <param name="isViewObjects">true - только элементы отображения, null - и тот и то, false - только события</param>
		/// <param name="code">Если не null, то код событие-записи, на который ищем relation</param>
		/// <returns></returns>
		public static IRecordViewTimeEvent FindNextRelation(IRecordViewTimeEvent item, bool? isViewObjects = true, string code = null)
		{
			int count = 0;
			return FindNextRelation(item, out count, isViewObjects, code);
		}
			
		/// <summary>
		/// Получить объект-запись, к которой относится данная запись.
		/// </summary>
		/// <param name="item">Элемент записи</param>
		/// <param name="countStep">В режиме глубины количество отступлений до нахождения следующей записи. Примечание: если есть хотябы одна запись (не интересующая) - отступ будет засчитан</param>
		/// <param name="isViewObjects">true - только элементы отображения, null - и тот и то, false - только события</param>
		/// <param name="code">Если не null, то код событие-записи, на который ищем relation</param>
		/// <returns></returns>
		public static IRecordViewTimeEvent FindNextRelation(IRecordViewTimeEvent item, out int countStep, bool? isViewObjects = true, string code = null)
		{
			// Counts the current level as one step even when the match is found among the direct
			// children.
			countStep = 1;
			IRecordViewTimeEvent retRecord = null;

			//Режим поиска в глубину
			if(item.Children != null && item.Children.Any())
			{
				// Only children not earlier than the item are taken; the earliest of them is
				// returned.
				var recordSrc = item.Children.Cast<IRecordViewTimeEvent>().Where(r =>
					(isViewObjects == null || isViewObjects.Value == r.IsView)
					&& (string.IsNullOrWhiteSpace(code) || r.RData.Code.Equals(code))
					&& (r.TimeEvent >= item.TimeEvent)
				);

				//Берем первый ближайший
				if(recordSrc.Any())
					retRecord = recordSrc.OrderBy(r => r.TimeEvent).First();
				else
				{
					// Отправляемся на поиск отличых веток
					var resRecords = new List<KeyValuePair<int, IRecordViewTimeEvent>>();
					// No direct child matched, so each child's subtree is searched recursively and
					// every hit is kept with its depth.
					foreach(IRecordViewTimeEvent child in item.Children)
					{
						int stepsCount = 0;
						var res = FindNextRelation(child, out stepsCount, isViewObjects, code);
						if(res != null)
							resRecords.Add(new KeyValuePair<int, IRecordViewTimeEvent>(stepsCount, res));
					}

					//выбираем ближний по времени
					if(resRecords.Any())
					{
						// The later OrderBy on TimeEvent decides: the earliest hit wins, and depth
						// breaks ties only through the stable sort.
						var minRec = resRecords.OrderBy(o => o.Key).OrderBy(o => o.Value.TimeEvent).First();
						// Adds the depth of the chosen branch, so a match two levels down gives 1
						// + 2 = 3.
						countStep += minRec.Key;
						retRecord = minRec.Value;
					}
				}
			}

			return retRecord;
		}
	}
}
