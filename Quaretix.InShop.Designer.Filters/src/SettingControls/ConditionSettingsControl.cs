namespace Quaretix.InShop.Designer.SettingControls
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;
  using Quaretix.InShop.BusinessLayer.BusinessConfig;
  using Quaretix.InShop.Designer.Modules;
  using Quaretix.InShop.Designer.SettingControls.ValuesControls;
  using Quaretix.InShop.Designer.GUI.Components;
  using Quaretix.InShop.Designer.Properties;

  /// <summary>
  /// Контрол добавления условия в фильтр конфигурации
  /// </summary>
  public partial class ConditionSettingsControl : UserControl
  {
    #region Члены

    /// <summary>
    /// Выбранное условие
    /// </summary>
    private SelectCondition condition;

    /// <summary>
    /// Инфраструктура приложений
    /// </summary>
    private DesignerInfrastructure infrastructure;
    #endregion

    /// <summary>
    /// Инициализирует новый экземпляр контрола
    /// </summary>
    /// <param name="infrastructure">Инфраструктура приложения</param>
    public ConditionSettingsControl(DesignerInfrastructure infrastructure)
    {
      // InitializeComponent must come first, since the localized text and the theme are applied to
      // the controls it creates.
      this.InitializeComponent();
      this.infrastructure = infrastructure;

      // применение локализации
      this.btnDelete.Text = this.infrastructure.LanguageManager.GetString(1764);

      //Переключение цветовой схемы и шрифтов
      ThemeColorManager.ThemeForm(this);
    }

    #region Методы

    /// <summary>
    /// Обработка события форматирования строк коллекции
    /// </summary>
    /// <param name="sender">Объект-отправитель</param>
    /// <param name="e">Аргументы события</param>
    private void cbOperator_Format(object sender, ListControlConvertEventArgs e)
    {
      // Every item is cast to EnumSearchOperator, so the list must hold only operators.
      e.Value = FilterManager.GetSearchOperatorFriendlyName((EnumSearchOperator)e.ListItem, this.infrastructure);
    }

    /// <summary>
    /// Событие запроса необходимого для картинки для строки коллекции
    /// </summary>
    /// <param name="sender">Объект-отправитель</param>
    /// <param name="index">Индекс строки коллекции</param>
    /// <param name="listItem">Данные строки коллекции</param>
    /// <param name="image">Результирующая картинка</param>
    private void cbOperator_NeedBitmap(object sender, int index, object listItem, ref Image image)
    {
      // OLDER shares the less-or-equal image, YOUNGER the higher-or-equal image and STARTSWITH the
      // LIKE image. Every other operator, ISEQUAL and NOTDEFINED included, gets the equals image.
      switch ((EnumSearchOperator)listItem)
      {
        case EnumSearchOperator.LESS:
          {
            image = Quaretix.InShop.Designer.Properties.Resources.btn_lessthan;
          }

          break;

        case EnumSearchOperator.LESSEQUAL:
        case EnumSearchOperator.OLDER:
          {
            image = Quaretix.InShop.Designer.Properties.Resources.btn_less_equal;
          }

          break;

        case EnumSearchOperator.LIKE:
          {
            image = Quaretix.InShop.Designer.Properties.Resources.btn_like;
          }

          break;

        case EnumSearchOperator.HIGHER:
          {
            image = Quaretix.InShop.Designer.Properties.Resources.btn_higher;
          }

          break;

        case EnumSearchOperator.HIGHEREQUAL:
        case EnumSearchOperator.YOUNGER:
          {
            image = Quaretix.InShop.Designer.Properties.Resources.btn_higher_equal;
          }

          break;

        case EnumSearchOperator.NONEQUAL:
          {
            image = Quaretix.InShop.Designer.Properties.Resources.btn_nonequal;
          }

          break;

        case EnumSearchOperator.STARTSWITH:
          {
            image = Quaretix.InShop.Designer.Properties.Resources.btn_like;
          }

          break;

        default:
          {
            image = Quaretix.InShop.Designer.Properties.Resources.btn_equal;
          }

          break;
      }
    }
    #endregion

    #region Свойства

    /// <summary>
    /// Выбранное условие
    /// </summary>
    public SelectCondition SelectCondition
    {
      get
      {
        return this.condition;
      }

      set
      {
        // The value must not be null. Operators are filled before UpdateValues selects one,
        // because the selection is looked up in the new list.
        this.condition = value;
        this.ShowOperators();
        this.UpdateValues();
      }
    }
    #endregion

    #region Входные и выходыне значения

    /// <summary>
    /// Выполняет обновление списка значений условия
    /// </summary>
    private void UpdateValues()
    {
      this.lblConditionName.Text = this.condition.Constraint.ConstraintDescription;
      // This selection can raise cbOperator_SelectedIndexChanged, which writes the operator back,
      // may switch the editor and raises OnDataChanged before ActivateValueControl runs again
      // below.
      this.cbOperator.SelectedItem = condition.SearchOperator;
      this.ActivateValueControl();
    }

    /// <summary>
    /// Выполняет обновление списка операторов по условию
    /// </summary>
    private void ShowOperators()
    {
      // EndUpdate sits in finally, so painting resumes even if the config lookup throws.
      this.cbOperator.BeginUpdate();
      try
      {
        this.cbOperator.Items.Clear();

        ConstraintDef def = this.infrastructure.BusinessCore.Config.GetConstraint(this.condition.Constraint.ConstraintName);

        List<EnumSearchOperator> operators = FilterManager.GetSearchOperators(this.condition.Constraint, def);
        foreach (EnumSearchOperator op in operators)
        {
          this.cbOperator.Items.Add(op);
        }

        this.cbOperator.Visible = !def.Operatorless;
      }
      finally
      {
        this.cbOperator.EndUpdate();
      }
    }

    /// <summary>
    /// Обновление условия вывода контрола
    /// </summary>
    public void ActivateValueControl()
    {
      Type targetType = this.condition.Constraint.getTypeForOperator(this.condition.SearchOperator);
      // Editors are cached per target type and created once; switching types only hides and shows
      // them. A field with possible values gets its own entry, since it takes a StringValues list.
      // An editor created for one condition is reused by later conditions that need the same one.
      string editorKey = targetType.FullName + (this.condition.Constraint.PossibleValues.Count > 0 ? "+values" : string.Empty);
      UserControl valueControl = (UserControl)this.valueControls[editorKey];
      // A reused editor raises OnDataChanged while it is set up below, which writes the value it
      // held into the condition, so the condition's own value is taken first.
      object value = this.condition.Value;
      if (valueControl == null)
      {
        UserControl createdControl = null;
        // String and int fields with possible values get a StringValues list instead of a free
        // text or number box. Double, bool and DateTime always get their own editor, and any other
        // type creates nothing.
        if (targetType == typeof(string))
        {
          if (this.condition.Constraint.PossibleValues.Count == 0)
          {
            createdControl = new StringValue();
          }
          else
          {
            createdControl = new StringValues();
          }
        }
        else if (targetType == typeof(int))
        {
          if (this.condition.Constraint.PossibleValues.Count == 0)
          {
            createdControl = new IntegerValue();
          }
          else
          {
            createdControl = new StringValues();
          }
        }
        else if (targetType == typeof(double))
        {
          createdControl = new DoubleValue();
        }
        else if (targetType == typeof(bool))
        {
          createdControl = new BooleanValue();
        }
        else if (targetType == typeof(DateTime))
        {
          createdControl = new DateTimeValue();
        }

        if (createdControl != null)
        {
          createdControl.Dock = DockStyle.Fill;
          (createdControl as IConditionSettingControlInterface).Infrastructure = this.infrastructure;
          (createdControl as IConditionSettingControlInterface).OnDataChanged += new EventHandler(this.ValueControl_OnDataChanged);

          ThemeColorManager.ThemeForm(createdControl);
          this.pnlValueContainer.Controls.Add(createdControl);
          this.valueControls[editorKey] = createdControl;
          valueControl = createdControl;
        }
      }

      this.actualControl = valueControl;
      this.actualDataType = targetType;
      (this.actualControl as IConditionSettingControlInterface).Suffix = this.infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperatorSuffix." + this.condition.SearchOperator.ToString());

      // With possible values, the editor for string and int is a StringValues, which receives the
      // constraint.
      if (this.condition.Constraint.PossibleValues.Count > 0)
      {
        (valueControl as StringValues).Constraint = this.condition.Constraint;
      }

      // A value of exactly the target type is passed as is; otherwise it is converted, e.g. an int
      // 5 becomes 5.0 for a double editor. When conversion throws, as for "abc" to int or null to
      // a value type, the type's default is used; null for string stays null.
      if (value != null && value.GetType() == targetType)
      {
        (valueControl as IConditionSettingControlInterface).Value = value;
      }
      else
      {
        try
        {
          (valueControl as IConditionSettingControlInterface).Value = Convert.ChangeType(value, targetType);
        }
        catch
        {
          (valueControl as IConditionSettingControlInterface).Value = FilterManager.GetDefaultValueForType(this.condition.Constraint, targetType);
        }
      }

      // All cached editors stay in the panel, and only the active one is visible.
      foreach (Control cnt in this.pnlValueContainer.Controls)
      {
        cnt.Visible = cnt == valueControl;
      }
    }
    #endregion

    #region Действия пользователя при изменении данных строки

    /// <summary>
    /// Обработка события об изменении данных в контроле добавления условия в фильтр
    /// </summary>
    /// <param name="sender">Объект-отправитель</param>
    /// <param name="e">Аргументы события</param>
    private void ValueControl_OnDataChanged(object sender, EventArgs e)
    {
      // This reads from actualControl rather than sender. Every cached editor is subscribed, so
      // the active editor's value is always the one stored.
      condition.Value = (actualControl as IConditionSettingControlInterface).Value;
      if (this.OnDataChanged != null)
      {
        this.OnDataChanged(this, e);
      }
    }

    /// <summary>
    /// Обработка события об изменении типа сравнения в элементе управления ограничения
    /// </summary>
    /// <param name="sender">Объект-отправитель</param>
    /// <param name="e">Аргументы события</param>
    private void cbOperator_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.condition.SearchOperator = (EnumSearchOperator)this.cbOperator.SelectedItem;
      Type neededDataType = this.condition.Constraint.getTypeForOperator(this.condition.SearchOperator);
      // The editor changes only when the operator needs another data type; otherwise the editor
      // and its value stay.
      if (this.actualDataType != neededDataType)
      {
        this.ActivateValueControl();
      }

      if (this.OnDataChanged != null)
      {
        this.OnDataChanged(this, e);
      }
    }

    /// <summary>
    /// Обработка события об удалении строки-ограничения
    /// </summary>
    /// <param name="sender">Объект-отправитель</param>
    /// <param name="e">Аргументы события</param>
    private void btnDelete_Click(object sender, EventArgs e)
    {
      // Only the event is raised; removing the condition is left to the subscriber.
      if (this.OnConditionDelete != null)
      {
        this.OnConditionDelete(this, e);
      }
    }

    /// <summary>
    /// Провоцирует событие об изменении данных ограничения
    /// </summary>
    public event EventHandler OnDataChanged;

    /// <summary>
    /// Провоцирует событие об удалении ограничения
    /// </summary>
    public event EventHandler OnConditionDelete;
    #endregion
  }
}
