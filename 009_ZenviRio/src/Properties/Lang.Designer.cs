namespace ZenviRio.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Lang {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Lang() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZenviRio.Properties.Lang", typeof(Lang).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Barcode.
        /// </summary>
        internal static string Barcode {
            get {
                return ResourceManager.GetString("Barcode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IP-адрес.
        /// </summary>
        internal static string IPадрес {
            get {
                return ResourceManager.GetString("IPадрес", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Будет выполнена первоначальная загрузка данных....
        /// </summary>
        internal static string БудетВыполненаПервоначальнаяЗагрузкаДанных {
            get {
                return ResourceManager.GetString("БудетВыполненаПервоначальнаяЗагрузкаДанных", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Быстрый поиск.
        /// </summary>
        internal static string БыстрыйПоиск {
            get {
                return ResourceManager.GetString("БыстрыйПоиск", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введите пароль.
        /// </summary>
        internal static string ВведитеПароль {
            get {
                return ResourceManager.GetString("ВведитеПароль", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внимание.
        /// </summary>
        internal static string Внимание {
            get {
                return ResourceManager.GetString("Внимание", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внимание! Действие необратимо!.
        /// </summary>
        internal static string ВниманиеДействиеНеобратимо {
            get {
                return ResourceManager.GetString("ВниманиеДействиеНеобратимо", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возможно, нет связи с сервером..
        /// </summary>
        internal static string ВозможноНетСвязиССервером {
            get {
                return ResourceManager.GetString("ВозможноНетСвязиССервером", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возможно, пароль введен неверно..
        /// </summary>
        internal static string ВозможноПарольВведенНеверно {
            get {
                return ResourceManager.GetString("ВозможноПарольВведенНеверно", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возникла ошибка при загрузке данных.
        /// </summary>
        internal static string ВозниклаОшибкаПриЗагрузкеДанных {
            get {
                return ResourceManager.GetString("ВозниклаОшибкаПриЗагрузкеДанных", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вход.
        /// </summary>
        internal static string Вход {
            get {
                return ResourceManager.GetString("Вход", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите действие.
        /// </summary>
        internal static string ВыберитеДействие {
            get {
                return ResourceManager.GetString("ВыберитеДействие", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите товар.
        /// </summary>
        internal static string ВыберитеТовар {
            get {
                return ResourceManager.GetString("ВыберитеТовар", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите удалить документ?.
        /// </summary>
        internal static string ВыДействительноХотитеУдалитьДокумент {
            get {
                return ResourceManager.GetString("ВыДействительноХотитеУдалитьДокумент", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для изменения настроек необходимо перезапустить приложение.
        /// </summary>
        internal static string ДляИзмененияНастроекЯзыкаНеобходимоПерезапуститьПриложение {
            get {
                return ResourceManager.GetString("ДляИзмененияНастроекЯзыкаНеобходимоПерезапуститьПриложение", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Завершить создание документа и отправить его?.
        /// </summary>
        internal static string ЗавершитьСозданиеДокументаИОтправитьЕгоВMiDaysUNO {
            get {
                return ResourceManager.GetString("ЗавершитьСозданиеДокументаИОтправитьЕгоВMiDaysUNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Завершить создание документа и отправить его?.
        /// </summary>
        internal static string ЗавершитьСозданиеДокументаИОтправитьЕгоВObtaRiaNO {
            get {
                return ResourceManager.GetString("ЗавершитьСозданиеДокументаИОтправитьЕгоВObtaRiaNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заказ поставщику.
        /// </summary>
        internal static string ЗаказПоставщику {
            get {
                return ResourceManager.GetString("ЗаказПоставщику", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть.
        /// </summary>
        internal static string Закрыть {
            get {
                return ResourceManager.GetString("Закрыть", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запомнить пользователя.
        /// </summary>
        internal static string ЗапомнитьПользователя {
            get {
                return ResourceManager.GetString("ЗапомнитьПользователя", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменить.
        /// </summary>
        internal static string Изменить {
            get {
                return ResourceManager.GetString("Изменить", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменить количество.
        /// </summary>
        internal static string ИзменитьКоличество {
            get {
                return ResourceManager.GetString("ИзменитьКоличество", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя.
        /// </summary>
        internal static string Имя {
            get {
                return ResourceManager.GetString("Имя", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Клиентский заказ.
        /// </summary>
        internal static string КлиентскийЗаказ {
            get {
                return ResourceManager.GetString("КлиентскийЗаказ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код.
        /// </summary>
        internal static string Код {
            get {
                return ResourceManager.GetString("Код", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на КолВо.
        /// </summary>
        internal static string КолВо {
            get {
                return ResourceManager.GetString("КолВо", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количества.
        /// </summary>
        internal static string Количества {
            get {
                return ResourceManager.GetString("Количества", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество строк:.
        /// </summary>
        internal static string КоличествоСтрок {
            get {
                return ResourceManager.GetString("КоличествоСтрок", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название товара.
        /// </summary>
        internal static string НазваниеТовара {
            get {
                return ResourceManager.GetString("НазваниеТовара", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки.
        /// </summary>
        internal static string Настройки {
            get {
                return ResourceManager.GetString("Настройки", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо выбрать объект. Продолжение невозможно..
        /// </summary>
        internal static string НеобходимоВыбратьОбъектПродолжениеНевозможно {
            get {
                return ResourceManager.GetString("НеобходимоВыбратьОбъектПродолжениеНевозможно", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не отправлять, просто закрыть документ?.
        /// </summary>
        internal static string НеОтправлятьПростоЗакрытьДокумент {
            get {
                return ResourceManager.GetString("НеОтправлятьПростоЗакрытьДокумент", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новый документ.
        /// </summary>
        internal static string НовыйДокумент {
            get {
                return ResourceManager.GetString("НовыйДокумент", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объединить с существующим?.
        /// </summary>
        internal static string ОбъединитьССуществующим {
            get {
                return ResourceManager.GetString("ОбъединитьССуществующим", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект.
        /// </summary>
        internal static string Объект {
            get {
                return ResourceManager.GetString("Объект", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отмена.
        /// </summary>
        internal static string Отмена {
            get {
                return ResourceManager.GetString("Отмена", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправить и оставить на устройстве.
        /// </summary>
        internal static string ОтправитьИОставитьНаУстройстве {
            get {
                return ResourceManager.GetString("ОтправитьИОставитьНаУстройстве", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправить и удалить с устройства.
        /// </summary>
        internal static string ОтправитьИУдалитьСУстройства {
            get {
                return ResourceManager.GetString("ОтправитьИУдалитьСУстройства", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переучёт.
        /// </summary>
        internal static string Переучёт {
            get {
                return ResourceManager.GetString("Переучёт", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подключение прошло успешно.
        /// </summary>
        internal static string ПодключениеПрошлоУспешно {
            get {
                return ResourceManager.GetString("ПодключениеПрошлоУспешно", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поиск товара.
        /// </summary>
        internal static string ПоискТовара {
            get {
                return ResourceManager.GetString("ПоискТовара", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Посчитано.
        /// </summary>
        internal static string Посчитано {
            get {
                return ResourceManager.GetString("Посчитано", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на По факту.
        /// </summary>
        internal static string ПоФакту {
            get {
                return ResourceManager.GetString("ПоФакту", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приход.
        /// </summary>
        internal static string Приход {
            get {
                return ResourceManager.GetString("Приход", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приходная цена.
        /// </summary>
        internal static string ПриходнаяЦена {
            get {
                return ResourceManager.GetString("ПриходнаяЦена", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Продажная цена.
        /// </summary>
        internal static string ПродажнаяЦена {
            get {
                return ResourceManager.GetString("ПродажнаяЦена", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ранее запускалась другая база данных. Необходимо перезагрузить все данные?.
        /// </summary>
        internal static string РанееЗапускаласьДругаяБазаДанныхНеобходимоПерезагрузитьВсеДанные {
            get {
                return ResourceManager.GetString("РанееЗапускаласьДругаяБазаДанныхНеобходимоПерезагрузитьВсеДанные", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сбор штрихкодов.
        /// </summary>
        internal static string СборШтрихкодов {
            get {
                return ResourceManager.GetString("СборШтрихкодов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сменить объект.
        /// </summary>
        internal static string СменитьОбъект {
            get {
                return ResourceManager.GetString("СменитьОбъект", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сменить пользователя.
        /// </summary>
        internal static string СменитьПользователя {
            get {
                return ResourceManager.GetString("СменитьПользователя", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать товар.
        /// </summary>
        internal static string СоздатьТовар {
            get {
                return ResourceManager.GetString("СоздатьТовар", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохраненных документов:.
        /// </summary>
        internal static string СохраненныхДокументов {
            get {
                return ResourceManager.GetString("СохраненныхДокументов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить.
        /// </summary>
        internal static string Сохранить {
            get {
                return ResourceManager.GetString("Сохранить", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Список документов.
        /// </summary>
        internal static string СписокДокументов {
            get {
                return ResourceManager.GetString("СписокДокументов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статус подключения не позволяет отправить документ. Возможно, это можно будет сделать позднее.
        /// </summary>
        internal static string СтатусПодключенияНеПозволяетОтправитьДокументЭтоМожноБудетСделатьПозже {
            get {
                return ResourceManager.GetString("СтатусПодключенияНеПозволяетОтправитьДокументЭтоМожноБудетСделатьПозже", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сумма.
        /// </summary>
        internal static string Сумма {
            get {
                return ResourceManager.GetString("Сумма", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Считанных штрихкодов.
        /// </summary>
        internal static string СчитанныхШтрихкодов {
            get {
                return ResourceManager.GetString("СчитанныхШтрихкодов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Телефон.
        /// </summary>
        internal static string Телефон {
            get {
                return ResourceManager.GetString("Телефон", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тест.
        /// </summary>
        internal static string Тест {
            get {
                return ResourceManager.GetString("Тест", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Товар.
        /// </summary>
        internal static string Товар {
            get {
                return ResourceManager.GetString("Товар", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Товар не найден.
        /// </summary>
        internal static string ТоварНеНайден {
            get {
                return ResourceManager.GetString("ТоварНеНайден", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Товаров:.
        /// </summary>
        internal static string Товаров {
            get {
                return ResourceManager.GetString("Товаров", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Товаров: 0.
        /// </summary>
        internal static string Товаров0 {
            get {
                return ResourceManager.GetString("Товаров0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить.
        /// </summary>
        internal static string Удалить {
            get {
                return ResourceManager.GetString("Удалить", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Указана нулевая цена товара. Хотите сохранить документ?.
        /// </summary>
        internal static string УказанаНулеваяЦенаТовараХотитеПродолжить {
            get {
                return ResourceManager.GetString("УказанаНулеваяЦенаТовараХотитеПродолжить", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Цены.
        /// </summary>
        internal static string Цены {
            get {
                return ResourceManager.GetString("Цены", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Штрихкод.
        /// </summary>
        internal static string Штрихкод {
            get {
                return ResourceManager.GetString("Штрихкод", resourceCulture);
            }
        }
    }
}
