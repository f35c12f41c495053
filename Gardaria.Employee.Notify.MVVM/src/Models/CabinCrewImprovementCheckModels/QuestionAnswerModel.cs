/*
 * Wraps a PossibleAnswer as a pressable, colored answer option for binding. The selected
 * background and both border colors come from the entity's color, the other colors are fixed hex
 * strings, and the label is the entity's text. Equality compares entity Ids, while cloning gives
 * the copy its own cloned entity.
 */
using System;
using System.Windows.Input;
using MvvmCross.ViewModels;
using Gardaria.Employee.Services.IModels.Pressables;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels
{
  public class QuestionAnswerModel : MvxNotifyPropertyChanged, ICloneable, IColoredPressable, IEquatable<QuestionAnswerModel>
  {
    object ICloneable.Clone() { return Clone(); }

    public virtual QuestionAnswerModel Clone()
    {
      var cloneObject = (QuestionAnswerModel)MemberwiseClone();
      // MemberwiseClone already copied Pressed, Command and the Entity reference, so Entity is
      // replaced to stop the copy sharing it.
      cloneObject.Entity = Entity.Clone();
      cloneObject.Pressed = Pressed;
      return cloneObject;
    }

    public PossibleAnswer Entity { get; private set; }

    public bool Pressed { get; set; }

    public string SelectedBackgroundColor
    {
      get => Entity.Color;
      // The empty setter discards writes, so this color keeps following the entity.
      set { }
    }

    public string UnSelectedBackgroundColor
    {
      get => "#FFFFFF";
      set { }
    }

    public string SelectedTextColor
    {
      get => "#FFFFFF";
      set { }
    }

    public string UnSelectedTextColor
    {
      get => "#4D4D4D";
      set { }
    }

    public string SelectedBorderColor
    {
      get => Entity.Color;
      set { }
    }

    public string UnSelectedBorderColor
    {
      get => Entity.Color;
      set { }
    }

    public bool Unselectable { get; set; }

    public string Value
    {
      get => Entity.Text;
      set { }
    }

    public ICommand Command { get; set; }

    public QuestionAnswerModel(PossibleAnswer entity)
    {
      Entity = entity;
    }

    public override int GetHashCode()
    {
      return Entity?.GetHashCode() ?? 0;
    }

    public bool Equals(QuestionAnswerModel other)
    {
      if (other is null) return false;
      if (ReferenceEquals(this, other)) return true;
      // Inside the class, this resolves to the static object.Equals, so two null Ids count as
      // equal.
      return Equals(Entity.Id, other.Entity.Id);
    }

    public override bool Equals(object obj)
    {
      if (obj is null) return false;
      if (ReferenceEquals(this, obj)) return true;
      // An exact runtime type check means a subclass instance never equals a base instance.
      if (obj.GetType() != GetType()) return false;
      return Equals((QuestionAnswerModel)obj);
    }
  }
}
