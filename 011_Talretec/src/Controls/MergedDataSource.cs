using Talretec.Controls.Native;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Talretec.Controls
{
	/// <summary>
	/// DataSource 객체의 배열을 DataSource 타입의 객체처럼 사용할 수 있도록 구현됨.
	/// DataSource가 업데이트 되면 이 객체도 감지해서 알림으로써 View UI가 업데이트 될 수 있도록 함.
	/// </summary>
	public sealed class MergedDataSource : IEnumerable, IDisposable, INotifyCollectionChanged
	{
		/// <summary>
		/// Walks every item of every source in list order, skipping empty sources, so the merged
		/// view reads as one flat sequence.
		/// </summary>
		private class Enumerator : IEnumerator
		{
			private ObservableCollection<DataSource> dataSources;
			private int dataSourceIndex;
			private int itemIndex;

			public Enumerator(ObservableCollection<DataSource> collection)
			{
				this.dataSourceIndex = 0;
				this.itemIndex = -1;
				this.dataSources = collection;
			}

			public object Current
			{
				get
				{
					try
					{
						// Valid only after MoveNext returned true; before that itemIndex is -1 and
						// the index exception becomes InvalidOperationException.
						return dataSources[dataSourceIndex].GetAt(itemIndex);
					}
					catch (IndexOutOfRangeException)
					{
						throw new InvalidOperationException();
					}
				}
			}

			public bool MoveNext()
			{
				itemIndex++;
				// When the current source is used up, move to the next one and retry, so several
				// empty sources in a row are skipped by recursion.
				if (dataSourceIndex < dataSources.Count && dataSources[dataSourceIndex].Count <= itemIndex)
				{
					dataSourceIndex++;
					if (dataSourceIndex >= dataSources.Count)
						return false;
					itemIndex = -1;
					return MoveNext();
				}
				// False once every source is passed, including when there are no sources at all.
				return dataSourceIndex < dataSources.Count;
			}

			public void Reset()
			{
				dataSourceIndex = 0;
				itemIndex = -1;
			}
		}

		#region Member variables

		private ObservableCollection<DataSource> dataSources;
		private bool disposed;

		#endregion

		#region 생성자/소멸자

		public MergedDataSource()
		{
			dataSources = new ObservableCollection<DataSource>();
			dataSources.CollectionChanged += new NotifyCollectionChangedEventHandler(dataSources_CollectionChanged);
		}

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				// 실제 메모리 해제
				UnregisterEvent();

				// Sources may be shared: DataSource.Dispose gives up this object's count and frees a
				// source only on its last release.
				foreach (DataSource dataSource in dataSources)
				{
					dataSource.Dispose();
				}
				dataSources.Clear();
				dataSources = null;
			}

			disposed = true;
		}

		private void UnregisterEvent()
		{
			foreach (DataSource dataSource in dataSources)
				dataSource.CollectionChanged -= new NotifyCollectionChangedEventHandler(dataSource_CollectionChanged);
			if (dataSources != null)
				dataSources.CollectionChanged -= new NotifyCollectionChangedEventHandler(dataSources_CollectionChanged);

			// This line drops every handler listening to this object.
			CollectionChanged.Dispose();
		}

		#endregion

		#region 프로퍼티

		/// <summary>
		/// 모든 DataSource가 가진 Item을 모두 단일화 했을 때 총 개수.
		/// </summary>
		public int ItemTotalCount
		{
			get
			{
				int count = 0;
				foreach (DataSource dataSource in dataSources)
					count += dataSource.Count;
				return count;
			}
		}

		#endregion

		#region 상속

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return new Enumerator(dataSources);
		}

		#endregion

		#region 이벤트

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		#endregion

		#region 인터페이스

		/// <summary>
		/// 내부적으로 관리하는 DataSource에 데이터 셋을 추가한다.
		/// </summary>
		public void Add(DataSource dataSource)
		{
			// Null sources are ignored; only accepted sources get a reference count and a change
			// subscription.
			if (dataSource != null && dataSource.Count >= 0)
			{
				this.dataSources.Add(dataSource);

				// DataSource 객체의 참조 계수 증가
				dataSource.RefCount = dataSource.RefCount + 1;

				// MergedDataSource 객체의 알림 이벤트에 연결
				dataSource.CollectionChanged += new NotifyCollectionChangedEventHandler(dataSource_CollectionChanged);
			}
		}

		/// <summary>
		/// 내부적으로 관리하는 DataSource에 데이터 셋 하나를 제거한다.
		/// </summary>
		public void Remove(DataSource dataSource)
		{
			// The reference count drops and the handler is removed even if the source was not in
			// the list.
			this.dataSources.Remove(dataSource);

			// DataSource 객체의 참조 계수 감소
			dataSource.RefCount = dataSource.RefCount - 1;

			// MergedDataSource 객체의 알림 이벤트에서 제거
			dataSource.CollectionChanged -= new NotifyCollectionChangedEventHandler(dataSource_CollectionChanged);
		}

		public void Clear()
		{
			// Counts and handlers are undone first; the single Clear then raises one Reset through
			// dataSources_CollectionChanged.
			foreach (DataSource dataSource in dataSources)
			{
				// DataSource 객체의 참조 계수 감소
				dataSource.RefCount = dataSource.RefCount - 1;

				// MergedDataSource 객체의 알림 이벤트에서 제거
				dataSource.CollectionChanged -= new NotifyCollectionChangedEventHandler(dataSource_CollectionChanged);
			}
			dataSources.Clear();
		}

		#endregion

		#region 핸들러

		private void dataSources_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Add, remove and clear on the list of sources are passed on as a Reset, since source
			// indexes are not item positions in the merged list.
			if (CollectionChanged != null)
				CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// MergedDataSource에 포함된 DataSource의 알림이 있으면
		/// 가장 보편적인 Reset 상태로 알림을 재구성하여 전달함.
		/// </summary>
		private void dataSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (CollectionChanged != null)
			{
				// Item indexes inside one source do not match positions in the merged list, so a
				// Reset is sent instead.
				NotifyCollectionChangedEventArgs arg = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
				CollectionChanged(this, arg);
			}
		}

		#endregion
	}
}
