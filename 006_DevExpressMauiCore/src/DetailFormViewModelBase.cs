/*
 * Provides a base view model for a detail form: it holds the edited item and its context, and
 * exposes Delete and Close commands. Those commands act through an owner supplied by
 * IDetailFormViewModel.Initialize. Until Initialize runs, detailFormOwner is null, so Delete,
 * Close, DataControl and DataControlContext require that call first. Property setters go through
 * SetPropertyHelper.Set with callbacks that raise PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Dynamic;
using System.Runtime.CompilerServices;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core {
    public abstract class DetailFormViewModelBase : INotifyPropertyChanged, IDetailFormViewModel {
        protected object item;
        protected object context;
        protected bool isDeleted;
        protected bool closeOnDelete = true;
        protected IDetailFormOwner detailFormOwner;

        public object Item {
            get => item;
            set => SetPropertyHelper.Set(ref item, value, () => OnPropertyChanged(nameof(Item)));
        }
        public object Context {
            get => context;
            set => SetPropertyHelper.Set(ref context, value, () => OnPropertyChanged(nameof(Context)));
        }
        /// <summary>
        /// Both properties read straight through the owner, so their values follow the data control
        /// rather than being stored here.
        /// </summary>
        public object DataControl => detailFormOwner.DataControl;
        public object DataControlContext => detailFormOwner.DataControlContext;
        public bool CloseOnDelete {
            get => closeOnDelete;
            set => SetPropertyHelper.Set(ref closeOnDelete, value, () => OnPropertyChanged(nameof(CloseOnDelete)));
        }
        public bool IsDeleted {
            get => isDeleted;
            // OnDeleted runs before PropertyChanged, so DeleteCommand's can-execute state is
            // already refreshed when listeners see IsDeleted change.
            protected set => SetPropertyHelper.Set(ref isDeleted, value, () => {
                if(value)
                    OnDeleted();

                OnPropertyChanged(nameof(IsDeleted));
            });
        }
        public Command DeleteCommand { get; }
        public Command CloseCommand { get; }

        /// <summary>
        /// Item and Context go through their setters, but PropertyChanged has no subscribers yet at
        /// construction time.
        /// </summary>
        public DetailFormViewModelBase(object item, object context = null) {
            Item = item;
            Context = context;
            DeleteCommand = new Command(() => Delete(), () => CanDelete());
            CloseCommand = new Command(() => Close(), () => CanClose());
        }

        /// <summary>
        /// The owner's result becomes IsDeleted directly, so a false result sets IsDeleted back to
        /// false. For example, with the default CloseOnDelete of true, a result of true marks the
        /// item deleted, disables DeleteCommand through CanDelete, and then closes the form.
        /// </summary>
        public virtual bool Delete() {
            bool result = detailFormOwner.Delete(Item, Context);
            IsDeleted = result;

            if(CloseOnDelete && result)
                Close();

            return result;
        }
        public virtual void Close() => detailFormOwner.Close();
        public virtual bool CanDelete() => !IsDeleted;
        public virtual bool CanClose() => true;
        protected virtual void OnDeleted() => DeleteCommand.ChangeCanExecute();
        #region IDetailFormViewModel
        protected virtual void OnSetUnboundData(ExpandoObject unboundData) { }
        protected virtual void OnSetParentViewModel(DetailFormViewModelBase parentViewModel) { }
        /// <summary>
        /// The owner must be stored before the subscription line, which reads
        /// detailFormOwner.DataControl. The weak handler raises PropertyChanged for
        /// DataControlContext whenever the control's binding context changes. Its unsubscribe
        /// delegate removes the handler from BindingContextChanged on the control. The two virtual
        /// hooks then run in order: unbound data first, then the parent view model.
        /// </summary>
        void IDetailFormViewModel.Initialize(IDetailFormOwner owner, ExpandoObject unboundData, DetailFormViewModelBase parentViewModel) {
            detailFormOwner = owner;
            detailFormOwner.DataControl.BindingContextChanged += new DevExpress.Data.Utils.WeakEventHandler<DetailFormViewModelBase, EventArgs, EventHandler>(this,
                (x, s, e) => OnPropertyChanged(nameof(DataControlContext)),
                (wh, x) => ((BindableObject)x).BindingContextChanged -= wh.Handler,
                wh => wh.OnEvent
            ).Handler;
            OnSetUnboundData(unboundData);
            OnSetParentViewModel(parentViewModel);
        }
        #endregion
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
