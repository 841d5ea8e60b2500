public delegate IJsonWrapper WrapperFactory();
