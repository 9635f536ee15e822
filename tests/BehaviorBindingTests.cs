using System;
using System.Collections.Generic;
using System.Windows;
using MVVM.Base;
using MVVM.Behaviors.Helpers;
using Xunit;

namespace MVVM.Tests
{
    /// <summary>
    /// Tests of the binding that EventToCommand and CollectionItem hand their properties to
    /// </summary>
    public class BehaviorBindingTests
    {
        /// <summary>
        /// Element with a plain CLR event to bind to
        /// </summary>
        private class Button : DependencyObject
        {
            /// <summary>
            /// Event raised by Click
            /// </summary>
            public event EventHandler Clicked;

            /// <summary>
            /// Raises Clicked with the given event data
            /// </summary>
            /// <param name="e">Event data to send</param>
            public void Click(EventArgs e)
            {
                if (this.Clicked != null)
                {
                    this.Clicked(this, e);
                }
            }
        }

        /// <summary>
        /// Parameters the recording command has been run with
        /// </summary>
        private readonly List<object> received = new List<object>();

        /// <summary>
        /// Command that records every parameter it is run with
        /// </summary>
        private Command Recorder()
        {
            return new Command(parameter => this.received.Add(parameter));
        }

        /// <summary>
        /// Set one by one as CollectionItem sets them, nothing is hooked until event name,
        /// command and owner are all there; then the event runs the command with the parameter
        /// </summary>
        [Fact]
        public void EventRunsCommandOnceBindingIsComplete()
        {
            var button = new Button();
            var binding = new BehaviorBinding();
            binding.CommandParameter = "p";
            binding.EventName = "Clicked";
            binding.Command = this.Recorder();
            button.Click(EventArgs.Empty);
            Assert.Empty(this.received);

            binding.Owner = button;
            button.Click(EventArgs.Empty);
            Assert.Equal(new object[] { "p" }, this.received);
        }

        /// <summary>
        /// SendAllData sends sender, event data and parameter in a wrapper and leaves the plain
        /// parameter in place; ThrowOwnerAsParameter sends the owner instead of either
        /// </summary>
        [Fact]
        public void ParameterFollowsFlags()
        {
            var button = new Button();
            var binding = new BehaviorBinding(button, "Clicked", this.Recorder(), "p");
            var args = new EventArgs();
            binding.SendAllData = true;
            button.Click(args);
            button.Click(args);

            Assert.Equal(2, this.received.Count);
            var wrapper = Assert.IsType<ParameterWrapper>(this.received[1]);
            Assert.Same(button, wrapper.Sender);
            Assert.Same(args, wrapper.E);
            Assert.Equal("p", wrapper.Parameter);
            Assert.Equal("p", binding.CommandParameter);

            binding.ThrowOwnerAsParameter = true;
            button.Click(args);
            Assert.Same(button, this.received[2]);
        }

        /// <summary>
        /// A command that cannot execute is not run, and after Dispose the event no longer
        /// reaches the command
        /// </summary>
        [Fact]
        public void CommandIsSkippedWhenRefusedOrDisposed()
        {
            var refused = new Button();
            new BehaviorBinding(refused, "Clicked", new Command(parameter => this.received.Add(parameter), parameter => false));
            refused.Click(EventArgs.Empty);

            var button = new Button();
            var binding = new BehaviorBinding(button, "Clicked", this.Recorder());
            binding.Dispose();
            button.Click(EventArgs.Empty);
            Assert.Empty(this.received);
        }

        /// <summary>
        /// An event name the owner does not have is refused when the binding completes
        /// </summary>
        [Fact]
        public void UnknownEventNameThrows()
        {
            var binding = new BehaviorBinding(new Button());
            binding.EventName = "Missing";
            Assert.Throws<InvalidOperationException>(() => binding.Command = this.Recorder());
        }
    }
}
