namespace Quaretix.InShop.Designer.SettingControls
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;
  using System.Windows.Forms;

  using Quaretix.InShop.BusinessLayer.BusinessConfig;
  using Quaretix.InShop.Designer.Modules;

  /// <summary>
  /// Предстваляет UI для редактировани пользовательской фильтра запроса
  /// </summary>
  /// <remarks>Класс используется в фильтрах в классе DesignerFiltersForm</remarks>
  public class FilterConditionRow
  {
    #region Поля

    /// <summary>
    /// коллекция доступных ограничений
    /// </summary>
    private ComboBox constraints = null;

    /// <summary>
    /// Ссылка на инфраструктуру приложения
    /// </summary>
    private DesignerInfrastructure infrastructure = null;
    
    #endregion

    /// <summary>
    /// Выполянет инициализацию UI по объекту ограничения
    /// </summary>
    /// <param name="condition">Ограничение пользовательского фильтра</param>
    /// <param name="constraintsList">Список доступных ограничений</param>
    /// <param name="infrastructure">Ссылка на инфраструктуру приложения</param>
    /// <param name="rootLevel">Родительский объект пользовательского фильтра</param>
    public FilterConditionRow(SelectCondition condition, List<Constraint> constraintsList, DesignerInfrastructure infrastructure, FilterLevel rootLevel)
    {
      // A null condition builds an empty row. Operators, value editor and delete button stay
      // hidden until a field is picked, and picking one creates the condition and adds it to
      // rootLevel.
      this.Condition = condition;
      this.ParentLevel = rootLevel;
      this.infrastructure = infrastructure;

      // Выбор ограничений
      this.constraints = new ComboBox();
      this.constraints.FormattingEnabled = true;
      this.constraints.Format += new ListControlConvertEventHandler(this.Constraints_Format);
      this.constraints.Items.AddRange(constraintsList.ToArray());
      // This handler is attached before the initial selection below, so it already runs during
      // construction while SearchOperators and ValueComponent are still null. It changes nothing
      // there only because the found item's name matches the condition's name ignoring case, and no
      // RefreshData subscriber exists yet.
      this.constraints.SelectedIndexChanged += new EventHandler(this.Constraints_SelectedIndexChanged);
      if (condition != null)
      {
        // The match ignores case, so the combo selects the instance from constraintsList. No match
        // leaves nothing selected.
        this.constraints.SelectedItem = this.GetConstraintFromList(condition.Constraint.ConstraintName, constraintsList);
      }

      this.constraints.DropDownStyle = ComboBoxStyle.DropDownList;

      // Выбор оператора
      this.SearchOperators = new ComboBox();
      this.SearchOperators.FormattingEnabled = true;
      this.SearchOperators.Format += new ListControlConvertEventHandler(this.SearchOperators_Format);
      List<EnumSearchOperator> operators;
      if (condition != null)
      {
        ConstraintDef def = infrastructure.BusinessCore.Config.GetConstraint(condition.Constraint.ConstraintName);
        operators = FilterManager.GetSearchOperators(condition.Constraint, def);
        this.SearchOperators.Visible = true;
        foreach (EnumSearchOperator op in operators)
        {
          this.SearchOperators.Items.Add(op);
        }

        // This is set before SelectedIndexChanged is attached, so loading the saved operator does
        // not run SearchOperators_SelectedIndexChanged. Boxed enum items compare by value, so a
        // freshly boxed operator still finds its item.
        this.SearchOperators.SelectedItem = condition.SearchOperator;
        // NOTDEFINED marks a field without operators, and the combo stays hidden for it.
        if (condition.SearchOperator == EnumSearchOperator.NOTDEFINED)
        {
          this.SearchOperators.Visible = false;
        }
      }
      else
      {
        operators = new List<EnumSearchOperator>();
        this.SearchOperators.Visible = false;
      }

      this.SearchOperators.SelectedIndexChanged += new EventHandler(this.SearchOperators_SelectedIndexChanged);
      this.SearchOperators.DropDownStyle = ComboBoxStyle.DropDownList;

      // Визуализатор введенных значений
      Type valueType = null;
      if (Condition != null)
      {
        // The editor type depends on the operator as well as the field, so one field can need a
        // different editor per operator.
        valueType = Condition.Constraint.getTypeForOperator(Condition.SearchOperator);
      }
      
      this.ValueComponent = new ConditionSettingEnvelope(Condition == null ? null : Condition.Constraint, valueType, infrastructure);
      if (Condition != null)
      {
        // The value is loaded before OnDataChanged is attached, so the initial value is not
        // written back and raises no RefreshData.
        this.ValueComponent.Control.Value = condition.Value;
      }


      this.ValueComponent.Control.OnDataChanged += new EventHandler(this.Control_OnDataChanged);
      (this.ValueComponent.Control as Control).Visible = (Condition != null);

      // Кнопка удаления
      this.btnDelete = new Button();
      // Only rows holding a condition can be deleted; the empty row cannot.
      this.btnDelete.Visible = (condition != null);
      this.btnDelete.Image = Quaretix.InShop.Designer.Properties.Resources.Delete;
      this.btnDelete.Width = 24;
      this.btnDelete.Height = 24;
      this.btnDelete.Click += new EventHandler(this.btnDelete_Click);

      
      this.UpdateControls();
      if (Condition != null)
      {
        // The suffix key ends with the operator name, e.g. LIKE gives
        // "SimpleFilterConstructor.ShortSearchOperatorSuffix.LIKE".
        this.ValueComponent.Suffix = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperatorSuffix." + Condition.SearchOperator.ToString());
      }
    }

    /// <summary>
    /// Провоцирует событие об обновлении данных на форме
    /// </summary>
    public event EventHandler RefreshData;

    /// <summary>
    /// Провоцирует событие об удалении ограничения
    /// </summary>
    public event EventHandler OnDeleteCondition;
    #region Fields

    /// <summary>
    /// Кнопка удаления условия
    /// </summary>
    [CLSCompliant(false)]
    public Button btnDelete { get; set; }

    /// <summary>
    /// Подпись к значению условия
    /// </summary>
    /// <example>zl, % a podobn√Ě vƧci</example>
    public Label lblSuffix { get; set; }

    /// <summary>
    /// List of valid constraints for this class instance
    /// </summary>
    public ComboBox Constraints
    {
      get
      {
          return this.constraints;
      }
    }

    /// <summary>
    /// Operators for current constraints
    /// </summary>
    [CLSCompliant(false)]
    public ComboBox SearchOperators { get; private set; }

    /// <summary>
    /// Control to edit any condition parts based on query constraint type
    /// </summary>
    [CLSCompliant(false)]
    public ConditionSettingEnvelope ValueComponent { get; private set; }
    #endregion

    /// <summary>
    /// Событие об изменении элемента управления ввода данных
    /// </summary>
    public event EventHandler OnChangeValueComponent;

    /// <summary>
    /// Authorized constraint object
    /// </summary>
    public SelectCondition Condition { get; private set; }

    /// <summary>
    /// Указывает, в каком объекте содержится класс
    /// </summary>
    public FilterLevel ParentLevel { get; private set; }

    /// <summary>
    /// События об добавлении строки для ограничения
    /// </summary>
    public event EventHandler OnFillEmptyRow;

    #region Поиск ограничения в списке

    /// <summary>
    /// Выполняет поиск ограничения в списке по имени
    /// </summary>
    /// <param name="ConstraintName">Имя ограничени</param>
    /// <param name="constraintsList">Список доступных ограничений</param>
    /// <returns>Объект ограничен, null в случае неудачи</returns>
    private Constraint GetConstraintFromList(string ConstraintName, List<Constraint> constraintsList)
    {
      // Names are compared ignoring case under the current culture. The first match wins, and null
      // is returned when none matches.
      ConstraintName = ConstraintName.ToLower();
      foreach (var item in constraintsList)
      {
        if (item.ConstraintName.ToLower() == ConstraintName)
        {
          return item;
        }
      }

      return null;
    }
    #endregion

    #region Действия пользователя при изменении данных строки
    
    /// <summary>
    /// Удаление строки с ограничением
    /// </summary>
    /// <param name="sender">Объект-отправитель</param>
    /// <param name="e">Аргументы события</param>
    private void btnDelete_Click(object sender, EventArgs e)
    {
      Button btn = sender as Button;
      if (btn != null)
      {
        // The condition leaves its level before OnDeleteCondition, so subscribers already see the
        // level without it.
        this.ParentLevel.SelectConditions.Remove(this.Condition);
        if (this.OnDeleteCondition != null)
        {
          this.OnDeleteCondition(this, EventArgs.Empty);
        }   
      }

      if (this.RefreshData != null)
      {
        this.RefreshData(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Форматирование строк коллекции
    /// </summary>
    /// <param name="sender">Объект-отправитель</param>
    /// <param name="e">Аргументы события</param>
    private void SearchOperators_Format(object sender, ListControlConvertEventArgs e)
    {
      if (e.ListItem != null && e.ListItem is EnumSearchOperator)
      {
        e.Value = FilterManager.GetSearchOperatorFriendlyName((EnumSearchOperator)e.ListItem, this.infrastructure);
      }
    }

    /// <summary>
    /// Обработка события об изменении данных в контроле добавления условия в фильтр
    /// </summary>
    /// <param name="sender">Объект-отправитель</param>
    /// <param name="e">Аргументы события</param>
    private void Control_OnDataChanged(object sender, EventArgs e)
    {
      if (this.Condition != null)
      {
        // != on object compares references, so two boxed values such as 5 and 5 count as different
        // and the value is written anyway. Only the same instance or two nulls skip the write.
        if (this.Condition.Value != this.ValueComponent.Control.Value)
        {
          this.Condition.Value = this.ValueComponent.Control.Value;
        }
      }

      if (this.RefreshData != null)
      {
        this.RefreshData(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Обработка события об изменении типа сравнения в элементе управления ограничения
    /// </summary>
    /// <param name="sender">Объект-отправитель</param>
    /// <param name="e">Аргументы события</param>
    private void SearchOperators_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (this.SearchOperators.SelectedItem != null)
      {
        EnumSearchOperator newOperator = (EnumSearchOperator)this.SearchOperators.SelectedItem;
        // Only a real change of operator rebuilds the editor. Reselecting the same operator just
        // raises RefreshData and resets the suffix.
        if (this.Condition.SearchOperator != newOperator)
        {
          this.Condition.SearchOperator = newOperator;
          this.UpdateValueControl();
          // The value is pushed again because UpdateValueControl may have replaced it with a
          // default for the new type.
          this.ValueComponent.Control.Value = this.Condition.Value;
        }
      }

      if (this.RefreshData != null)
      {
        this.RefreshData(this, EventArgs.Empty);
      }

      if (this.Condition != null)
      {
        this.ValueComponent.Suffix = this.infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperatorSuffix." + Condition.SearchOperator.ToString());
      }
    }

    /// <summary>
    /// Обработка события об обновлении элемента управления для введения значения условия
    /// </summary>
    private void UpdateValueControl()
    {
      if (this.Condition != null)
      {
        Type dataType = this.Condition.Constraint.getTypeForOperator(this.Condition.SearchOperator);
        List<object> tableValues = this.Condition.Constraint.PossibleValues;

        // Элемент управления можно повторно использовать
        if (this.ValueComponent.Constraint != null &&
            this.Condition.Constraint.ConstraintName == this.ValueComponent.Constraint.ConstraintName &&
            this.ValueComponent.DataType == dataType)
        {
          // The editor is reused only when both field name and data type are unchanged; otherwise
          // a new envelope is built.
          this.ValueComponent.Control.Value = this.Condition.Value;
        }
        else
        {
          // Выполняет обновление элемента управления для ввода данных условия
          this.ValueComponent = new ConditionSettingEnvelope(this.Condition.Constraint, dataType, this.infrastructure);
          
          // The new envelope needs its own subscription, or edits in it would never reach
          // Condition.
          this.ValueComponent.Control.OnDataChanged += new EventHandler(this.Control_OnDataChanged);
          
          // The old value survives only if it is null or of exactly the new type. For example, an
          // int 5 under an operator whose type is string is replaced by that type's default.
          if (this.ValueComponent.DataType == dataType && (this.Condition.Value == null || this.Condition.Value.GetType() == dataType))
          {
            this.ValueComponent.Control.Value = this.Condition.Value;
          }
          else
          {
            this.Condition.Value = FilterManager.GetDefaultValueForType(this.Condition.Constraint, dataType);
            this.ValueComponent.Control.Value = this.Condition.Value;
          }

          // ValueComponent is now a different object, so hosts are told to put the new control in
          // place of the old one.
          if (this.OnChangeValueComponent != null)
          {
            this.OnChangeValueComponent(this, EventArgs.Empty);
          }
        }
      }

    }

    /// <summary>
    /// Обновление UI для отображения свойств ограничения пользовательского фильтра
    /// </summary>
    private void UpdateControls()
    {
      if (this.Condition != null)
      {
        this.Constraints.SelectedItem = this.Condition.Constraint;
        this.SearchOperators.SelectedItem = this.Condition.SearchOperator;
        this.ValueComponent.Control.Value = this.Condition.Value;
      }
    }

    /// <summary>
    /// Обработка события об изменении типа ограничения
    /// </summary>
    /// <param name="sender">Объект-отправитель</param>
    /// <param name="e">Аргументы события</param>
    private void Constraints_SelectedIndexChanged(object sender, EventArgs e)
    {
      Constraint ctsr = this.Constraints.SelectedItem as Constraint;
      if (ctsr != null)
      {
        if (this.Condition == null)
        {
          this.Condition = new SelectCondition();
          // String fields start with LIKE and all others with ISEQUAL; an operatorless field is
          // switched to NOTDEFINED further down.
          this.Condition.SearchOperator = EnumSearchOperator.ISEQUAL;
          this.Condition.Constraint = ctsr;
          if (this.Condition.Constraint.DataType == typeof(string))
          {
            this.Condition.SearchOperator = EnumSearchOperator.LIKE;
          }

          this.Condition.Value = FilterManager.GetConditionDefaultValue(this.Condition.Constraint);
          this.ParentLevel.SelectConditions.Add(this.Condition);
          
          this.SearchOperators.Visible = true;
          this.SearchOperators.Items.Clear();

          ConstraintDef def = this.infrastructure.BusinessCore.Config.GetConstraint(ctsr.ConstraintName);
          List<EnumSearchOperator> operators = FilterManager.GetSearchOperators(ctsr, def);
          foreach (EnumSearchOperator op in operators)
          {
            this.SearchOperators.Items.Add(op);
          }

          this.SearchOperators.Visible = !def.Operatorless;
          if (def.Operatorless)
          {
            this.Condition.SearchOperator = EnumSearchOperator.NOTDEFINED;
          }

          (this.ValueComponent.Control as Control).Visible = true;

          // This runs after the operator is final, since the editor type depends on it.
          this.UpdateValueControl();

          // The operator list was just refilled, so when the operator is in it this selection
          // raises SearchOperators_SelectedIndexChanged. The operator is unchanged there, but
          // RefreshData fires and the suffix is set.
          this.SearchOperators.SelectedItem = this.Condition.SearchOperator;
          this.ValueComponent.Control.Value = this.Condition.Value;
          this.btnDelete.Visible = true;

          // The event is raised last, once this row holds a complete condition, so the host can
          // add a fresh empty row.
          if (this.OnFillEmptyRow != null)
          {
            this.OnFillEmptyRow(this, EventArgs.Empty);
          }
        }
        else
        {
          // The name comparison ignores case, as in the list lookup. Reselecting the same field only raises
          // RefreshData.
          if (this.Condition.Constraint.ConstraintName.ToLower() != ctsr.ConstraintName.ToLower())
          {
            Constraint oldConstraint = this.Condition.Constraint;
            this.Condition.Constraint = ctsr;
            // The value is reset when the data type changes, and always for string fields; the
            // operator list is refreshed for every field. Moving between two fields of the same
            // non-string type keeps the value, e.g. an int 5 stays 5.
            if (oldConstraint.DataType != ctsr.DataType || ctsr.DataType == typeof(string))
            {
              this.Condition.Value = FilterManager.GetConditionDefaultValue(ctsr);
            }

            {
              this.SearchOperators.Items.Clear();

              ConstraintDef def = this.infrastructure.BusinessCore.Config.GetConstraint(ctsr.ConstraintName);
              List<EnumSearchOperator> operators = FilterManager.GetSearchOperators(ctsr, def);
              foreach (EnumSearchOperator op in operators)
              {
                this.SearchOperators.Items.Add(op);
              }

              // The current operator is kept if the new field offers it; otherwise the first
              // offered one is taken, and with none offered it stays as it was.
              if (this.SearchOperators.Items.IndexOf(this.Condition.SearchOperator) < 0)
              {
                if (this.SearchOperators.Items.Count > 0)
                {
                  this.Condition.SearchOperator = (EnumSearchOperator)this.SearchOperators.Items[0];
                }
              }

              this.SearchOperators.Visible = !def.Operatorless;
              if (def.Operatorless)
              {
                this.Condition.SearchOperator = EnumSearchOperator.NOTDEFINED;
              }
            }

           // UpdateValueControl comes first, so the editor matches the new type before
           // UpdateControls pushes the value into it.
           this.UpdateValueControl();
           this.UpdateControls();
          }
        }

        
      }

      if (this.RefreshData != null)
      {
        this.RefreshData(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Обработка события форматирования данных в коллекции ограничений
    /// </summary>
    /// <param name="sender">Объект-отправитель</param>
    /// <param name="e">Аргументы события</param>
    private void Constraints_Format(object sender, ListControlConvertEventArgs e)
    {
      if (e.ListItem != null)
      {
        // Items are shown by ConstraintDescription, not by ToString.
        e.Value = (e.ListItem as Constraint).ConstraintDescription;  
      }
    }
    #endregion
  }
}
