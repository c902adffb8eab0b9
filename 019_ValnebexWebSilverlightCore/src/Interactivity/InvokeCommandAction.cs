/*
 * Runs an ICommand held by a named public property of the element this action is attached to, each
 * time the trigger fires. OnAttached rejects hosts that are not a FrameworkElement. Invoke then
 * finds the property by reflection on every firing and passes the CommandParameter value to both
 * CanExecute and Execute.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Valnebex.Web.Silverlight.Core.Resources;

namespace Valnebex.Web.Silverlight.Core.Interactivity
{
  /// <summary>
  /// Invokes the command property of the associated object whose name matches
  /// <see cref="CommandName"/>, passing <see cref="CommandParameter"/>.
  /// </summary>
  public sealed class InvokeCommandAction : TriggerAction<FrameworkElement>
  {
    private string _commandName;

    /// <summary>
    /// Registered as a dependency property with no metadata so that CommandParameter can be data
    /// bound; CommandName is backed by a plain field and cannot be a binding target.
    /// </summary>
    public static readonly DependencyProperty CommandParameterProperty =
      DependencyProperty.Register(
      "CommandParameter",
      typeof(object),
      typeof(InvokeCommandAction),
      null);

    public string CommandName {
      get { return _commandName; }
      set {
        if (CommandName != value) {
          _commandName = value;
        }
      }
    }

    public object CommandParameter {
      get { return GetValue(CommandParameterProperty); }
      set { SetValue(CommandParameterProperty, value); }
    }

    /// <summary>
    /// A property matches only if its type is assignable to ICommand and its name equals
    /// CommandName exactly, case included, so a null or misspelled CommandName runs nothing.
    /// </summary>
    protected override void Invoke(object parameter) {
      if (AssociatedObject != null) {
        PropertyInfo[] properties = AssociatedObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

        foreach (PropertyInfo propertyInfo in properties) {
          bool anyCommandFind = false;

          if (typeof(ICommand).IsAssignableFrom(propertyInfo.PropertyType) &&
            string.Equals(propertyInfo.Name, CommandName, StringComparison.Ordinal)) {
            // Get command target object
            ICommand command = propertyInfo.GetValue(AssociatedObject, null) as ICommand;

            // Execute command if there is command...
            if (command != null) {
              // A matching property whose value is null leaves the flag false, so the scan goes on
              // to later properties instead of stopping.
              anyCommandFind = true;

              // Only execute the command if CanExecute...
              if (command.CanExecute(CommandParameter)) {
                command.Execute(CommandParameter);
              }
            }

            if (anyCommandFind)
              break;
          }
        }
      }
    }

    protected override void OnAttached() {
      base.OnAttached();

      if (!typeof(FrameworkElement).IsAssignableFrom(AssociatedObject.GetType())) {
        throw new InvalidOperationException(ExceptionStringTable.InvokeActionCommandMustBeHostedOnFrameworkElementExceptionMessage);
      }
    }
  }
}
