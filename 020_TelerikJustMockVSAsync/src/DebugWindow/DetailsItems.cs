/*
 * Details items pair a display Title with one untyped Value, and each subclass gives a typed view
 * over that same Value slot through GetValueAs. MockInvocationDetailsItem treats Value as an
 * argument list only while UseCustomTemplate is set. MockInvocationItem raises PropertyChanged
 * when IsPristine actually changes.
 */
namespace Telerik.JustMock.VS.Async.DebugWindow
{
    using System.Collections.Generic;
    using Telerik.JustMock.DebugWindow.Service.Model;

    public abstract class DetailsItem
    {
        public string Title { get; set;	}
        public object Value { get; set;	}

        public T GetValueAs<T>()
        {
            // This is a plain cast, so a Value of another type throws InvalidCastException. A null
            // Value yields null for reference types but throws for non-nullable value types.
            return (T)this.Value;
        }
    }

    public class MockInvocationArgumentDetailsItem : DetailsItem 
    {
        
    }

    public class MockInvocationArgumentItem : DetailsItem 
    {
        public string ArgumentType { get; set; }
        public string ArgumentValue { get; set; }
    }

    public class MockArgumentMatcherDetailsItem : DetailsItem 
    {
        
    }

    public class MockInvocationDetailsItem : DetailsItem
    {
        public IEnumerable<MockInvocationArgumentItem> ArgumentDetails {
            get 
            {
                // With the flag off, Value is not read at all, so it may hold something that is
                // not an argument list without this getter failing.
                if (!this.UseCustomTemplate)
                {
                    return null;
                }

  	            return this.GetValueAs<IEnumerable<MockInvocationArgumentItem>>();
            } 
            set 
            {
                // Set UseCustomTemplate to true before assigning ArgumentDetails, or the
                // assignment throws.
                if (!this.UseCustomTemplate)
                {
                    throw new System.InvalidOperationException("Item is not using custome template");
                }
        
                this.Value = value;
            }
        }

        public bool UseCustomTemplate { get; set; }
    }

    public class MockArgumentMatcherItem : DetailsItem 
    {
        public Matcher Matcher { 
            get 
            {
  	            return this.GetValueAs<Matcher>();
            } 
            set 
            {
  	            this.Value = value;
            }
        }
    }

    public class MockInvocationItem : DetailsItem, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public Invocation Invocation { 
            get 
            {
  	            return this.GetValueAs<Invocation>();
            } 
            set 
            {
  	            this.Value = value;
            }
        }

        /// <summary>
        /// Starts false, so setting IsPristine to false on a new item raises no event.
        /// </summary>
        private bool isPristine;
        public bool IsPristine {
            get
            {
                return this.isPristine;
            }
            set
            {
                if (this.isPristine != value)
                {
                    this.isPristine = value;
                    // A null property name in PropertyChangedEventArgs tells listeners that every
                    // property may have changed, not only IsPristine.
                    this.OnPropertyChanged(null);
                }
            }
        }

        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }
    }
}
