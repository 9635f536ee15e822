using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Threading;
using MVVM.Base;
using Xunit;

namespace MVVM.Tests
{
    /// <summary>
    /// Tests of the property-change notification and the command in MVVM.Base
    /// </summary>
    public class BaseTests
    {
        /// <summary>
        /// Model that raises property changes on request
        /// </summary>
        private class NameModel : BaseModel
        {
            /// <summary>
            /// Raises the change of the given property
            /// </summary>
            /// <param name="propertyName">Name of the property that has changed</param>
            public void Raise(string propertyName)
            {
                this.NotifyPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// View model that raises property changes on request
        /// </summary>
        private class NameViewModel : BaseViewModel
        {
            /// <summary>
            /// Raises the change of the given property
            /// </summary>
            /// <param name="propertyName">Name of the property that has changed</param>
            public void Raise(string propertyName)
            {
                this.NotifyPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Both bases raise PropertyChanged with themselves as sender and the given name, and
        /// raise nothing, and throw nothing, with no subscriber
        /// </summary>
        [Fact]
        public void NotifyPropertyChangedReachesSubscribers()
        {
            var model = new NameModel();
            var viewModel = new NameViewModel();
            model.Raise("Name");
            viewModel.Raise("Name");

            var seen = new List<Tuple<object, string>>();
            PropertyChangedEventHandler handler = (sender, e) => seen.Add(Tuple.Create(sender, e.PropertyName));
            model.PropertyChanged += handler;
            viewModel.PropertyChanged += handler;
            model.Raise("Name");
            viewModel.Raise("Title");

            Assert.Equal(new[] { Tuple.Create<object, string>(model, "Name"), Tuple.Create<object, string>(viewModel, "Title") }, seen);
        }

        /// <summary>
        /// A view model keeps the dispatcher of the thread that built it
        /// </summary>
        [Fact]
        public void ViewModelKeepsDispatcherOfBuildingThread()
        {
            Assert.Same(Dispatcher.CurrentDispatcher, new NameViewModel().MainDispatcher);

            Dispatcher worker = null;
            NameViewModel built = null;
            var thread = new Thread(() =>
            {
                worker = Dispatcher.CurrentDispatcher;
                built = new NameViewModel();
            });
            thread.Start();
            thread.Join();
            Assert.Same(worker, built.MainDispatcher);
            Assert.NotSame(Dispatcher.CurrentDispatcher, worker);
        }

        /// <summary>
        /// Execute hands its parameter to the action, and CanExecute is true with no predicate
        /// and the predicate's answer with one
        /// </summary>
        [Fact]
        public void CommandRunsActionAndAsksPredicate()
        {
            object received = null;
            var always = new Command(parameter => received = parameter);
            always.Execute("go");
            Assert.Equal("go", received);
            Assert.True(always.CanExecute(null));

            var onlyYes = new Command(parameter => { }, parameter => "yes".Equals(parameter));
            Assert.True(onlyYes.CanExecute("yes"));
            Assert.False(onlyYes.CanExecute("no"));
        }

        /// <summary>
        /// A command without an action is refused when it is built
        /// </summary>
        [Fact]
        public void CommandRefusesNullAction()
        {
            Assert.Throws<ArgumentNullException>(() => new Command(null));
        }
    }
}
